/*
 * A card's six play statuses and their display text. The constructor keeps the user card data and
 * takes the character id from the card master. SetUnitStatus multiplies master cost and card stats
 * by the ratios in PlayerEditParams, stores the results in SealdValue wrappers, clears the bonus
 * flag and caches their sum in TotalStatusValue. Until it is called, every status and the total
 * are 0. GetDisplayText does not use these results: it grades the raw master cost or card stat.
 */
using System.Collections.Generic;
using System.Linq;
using Torrenia.Fc.Master;
using Modules.SealdValue;

namespace Torrenia.Fc.FlappyCircus
{
    public class CardUnitStatus
    {
        /// <summary>
        /// Names the six statuses and picks which source GetDisplayText grades.
        /// </summary>
        public enum StatusType
        {
            Health,           // 体力
            Accelerate,       // 加速
            BonusTime,        // 貴重時間
            Speed,            // 速度
            Response,          // 反応
            AscentDescent,          // 上昇
        }

        /// <summary>
        /// Lookup takes the greatest key not above the cost, which means each letter names the
        /// band starting at its key. For example, a cost of 11 gives "D+", and a cost of 25 or
        /// more gives "S+".
        /// </summary>
        private readonly Dictionary<int, string> CostTextTable = new Dictionary<int, string>
        {
            { 0, "D" }, { 10, "D+" },
            { 12, "C" }, { 14, "C+" },
            { 16, "B" }, { 18, "B+" },
            { 20, "A" }, { 22, "A+" },
            { 24, "S" }, { 25, "S+" },
        };

        /// <summary>ステータスの値（実値）</summary>
        private SealdValue<float> health = new SealdValue<float>(0);

        /// <summary>ステータスの値（実値）</summary>
        private SealdValue<float> accelerate = new SealdValue<float>(0);
       
        /// <summary>ステータスの値（実値）</summary>
        private SealdValue<float> bonusTime = new SealdValue<float>(0);

        /// <summary>ステータスの値（実値）</summary>
        private SealdValue<float> speed = new SealdValue<float>(0);
       
        /// <summary>ステータスの値（実値）</summary>
        private SealdValue<float> response = new SealdValue<float>(0);

        /// <summary>ステータスの値（実値）</summary>
        private SealdValue<float> ascentDescent = new SealdValue<float>(0);
     
        /// <summary>
        /// The master lookup here is used only for CharacterId.
        /// </summary>
        public CardUnitStatus(UserCardData cardData)
        {
            var master = CardMaster.GetMasterByCardId(cardData.CardId);

            CardData = cardData;
            CharacterId = master.CharacterId;
        }

        public UserCardData CardData { get; private set; }

        public int CharacterId { get; private set; }

        public float Health { get { return health.Value; } }

        public float Accelerate { get { return accelerate.Value; } }

        public float BonusTime { get { return bonusTime.Value; } }

        public float Speed { get { return speed.Value; } }

        public float Response { get { return response.Value; } }

        public float AscentDescent { get { return ascentDescent.Value; } }

        public float TotalStatusValue { get; private set; }

        /// <summary>
        /// プレイヤーのステータスを設定（通常）
        /// </summary>
        public void SetUnitStatus(PlayerEditParams param)
        {
            var master = CardMaster.GetMasterByCardId(CardData.CardId);

            // Health comes from the master cost, not the card data. With cost 20 and a cost ratio
            // of 1.5, health is 30.
            health.Value = master.Cost * param.statusRatio.cost;
            accelerate.Value = CardData.Attack * param.statusRatio.attack;
            bonusTime.Value = CardData.Defense * param.statusRatio.defense;
            speed.Value = CardData.Speed * param.statusRatio.speed;
            response.Value = CardData.Technique * param.statusRatio.technic;
            ascentDescent.Value = CardData.Evade * param.statusRatio.evade;
            // Any earlier bonus is cleared, so SetIsBonus must run after this call to take effect.
            bonus = false;

            // Computed last because CalcTotalStatusValue reads the six values set just above.
            TotalStatusValue = CalcTotalStatusValue();
        }

        /// <summary>ステータスにボーナスが付いている場合はtrue</summary>      
        private bool bonus;

        /// <summary>
        /// Stays false until SetIsBonus sets it, and SetUnitStatus clears it again.
        /// </summary>
        public bool Bonus { get { return bonus; } }

        /// <summary>
        /// ボーナスを設定する
        /// </summary>
        public void SetIsBonus(bool isBonus)
        {
            bonus = isBonus;
        }

        /// <summary>
        /// ステータスの表示用テキストを返す
        /// </summary>
        public string GetDisplayText(StatusType statusType)
        {
            var text = string.Empty;

            switch (statusType)
            {
                case StatusType.Health:
                    var master = CardMaster.GetMasterByCardId(CardData.CardId);
                    // A cost of 16 gives "B", and 13 gives "C". A negative cost matches no key, so
                    // Last throws InvalidOperationException.
                    text = CostTextTable.OrderBy(x => x.Key).Last(x => master.Cost >= x.Key).Value; 
                    break;
                case StatusType.Accelerate:
                    // The other cases grade the raw card stat, without the ratios used in
                    // SetUnitStatus.
                    text = CreateThumbnailNodeController.getParamAlphabet(CardData.Attack);
                    break;
                case StatusType.BonusTime:
                    text = CreateThumbnailNodeController.getParamAlphabet(CardData.Defense);
                    break;
                case StatusType.Speed:
                    text = CreateThumbnailNodeController.getParamAlphabet(CardData.Speed);
                    break;
                case StatusType.Response:
                    text = CreateThumbnailNodeController.getParamAlphabet(CardData.Technique);
                    break;
                case StatusType.AscentDescent:
                    text = CreateThumbnailNodeController.getParamAlphabet(CardData.Evade);
                    break;
            }

            // A StatusType outside the cases above returns the empty string.
            return text;
        }

        /// <summary>
        /// ステータスの合計値
        /// </summary>
        private float CalcTotalStatusValue()
        {
            float value = 0;
            // All six statuses are summed; with health 30 and each of the other five at 10, the
            // total is 80.
            float[] statusValues = { Health, Speed, Accelerate, BonusTime, Response, AscentDescent };

            foreach (float statusValue in statusValues)
            {
                value += statusValue;
            }

            return value;
        }
    }
}
