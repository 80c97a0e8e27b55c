using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.MatchingBattle
{
    /// <summary>
    /// おそらく、マッチングデッキの情報からカードに関する情報を抜粋したクラス。余計な情報は省いている
    /// これと同じ構造で実はサポートデッキを強調しているSDキャラクターのパラメーターも抜粋したクラスがあり、
    /// 一定のパラメータをもっている。混同しない事。
    /// </summary>
    public class MatchingDeckParam
    {
        /// <summary>
        /// ユーカードＩＤ
        /// </summary>
        /// <value>The user card identifier.</value>
        public int _userCardId { get; set; }

        /// <summary>
        /// デッキ表示順番号 で設置する位置?
        /// </summary>
        /// <value>The deck order number.</value>
        public int _deckOrderNumber { get; set; }

        /// <summary>
        /// デフォルトデッキ順番号? 編成順？デフォ表示？
        /// </summary>
        /// <value>The defult order number.</value>
        public int _defultOrderNumber { get; set; }

        /// <summary>
        /// カード情報
        /// </summary>
        /// <value>The card info.</value>
        public ThumbnailBaseInfo _cardInfo { get; set; }

        /// <summary>
        /// 装備情報
        /// </summary>
        /// <value>The equipment info.</value>
        public ThumbnailBaseInfo _equipmentInfo { get; set; }

        /// <summary>
        /// パラメーター：攻撃
        /// </summary>
        /// <value>The attack param.</value>
        public int _attackParam { get; set; }

        /// <summary>
        /// パラメーター：素早さ
        /// </summary>
        /// <value>The speed param.</value>
        public int _speedParam { get; set; }

        /// <summary>
        /// パラメーター：守備
        /// </summary>
        /// <value>The defence param.</value>
        public int _defenceParam { get; set; }

        /// <summary>
        /// ユーザー装備ＩＤ。
        /// どのキャラクターに付与されているか、識別するために使用されている模様
        /// </summary>
        /// <value>The user equipment identifier.</value>
        public int _userEquipmentId { get; private set; }

        /// <summary>
        /// 装備カードの攻撃力を取得
        /// </summary>
        /// <value>The equipment attack param.</value>
        public int _equipmentAttackParam { get; set; }

        /// <summary>
        /// 装備カードの素早さを取得
        /// </summary>
        /// <value>The equipment speed param.</value>
        public int _equipmentSpeedParam { get; set; }

        /// <summary>
        /// 装備カードの守備力を取得
        /// </summary>
        /// <value>The equipment defence param.</value>
        public int _equipmentDefenceParam { get; set; }

        /// <summary>
        /// 初回時専用コンストラクタ
        /// </summary>
        public MatchingDeckParam(int userCardId, int deckOrderNumber, int defultOrderNumber, ThumbnailBaseInfo cardInfo, ThumbnailBaseInfo equipmentInfo)
        {
            this._userCardId = userCardId;
            this._deckOrderNumber = deckOrderNumber;
            this._defultOrderNumber = defultOrderNumber;

            this._cardInfo = cardInfo;
            this._equipmentInfo = equipmentInfo;

            if (this._cardInfo != null)
            {
                this._attackParam = _cardInfo._Card._CalculationCard._CalculationAttack;
                this._speedParam = _cardInfo._Card._CalculationCard._CalculationSpeed;
                this._defenceParam = _cardInfo._Card._CalculationCard._CalculationDefense;

                this._userEquipmentId = _cardInfo._Card._UserCard._SetUserEquipmentId;
            }

            if (this._equipmentInfo != null)
            {
                this._equipmentAttackParam = _equipmentInfo._Equipment._CalculationEquipment._CalculationAttack;
                this._equipmentSpeedParam = _equipmentInfo._Equipment._CalculationEquipment._CalculationSpeed;
                this._equipmentDefenceParam = _equipmentInfo._Equipment._CalculationEquipment._CalculationDefense;
            }
        }

        /// <summary>
        /// カード関連の情報を省いたコンストラクタ
        /// </summary>
        /// <param name="userCardId">User card identifier.</param>
        /// <param name="deckOrderNumber">Deck order number.</param>
        /// <param name="defultOrderNumber">Defult order number.</param>
        public MatchingDeckParam(int userCardId, int deckOrderNumber, int defultOrderNumber)
        {
            this._userCardId = userCardId;
            this._deckOrderNumber = deckOrderNumber;
            this._defultOrderNumber = defultOrderNumber;
        }


        public MatchingDeckParam(int userCardId, int deckOrderNumber, int defultOrderNumber,
            int attackParam, int speedParam, int defenceParam, int userEquipmentId, int equipAttack, int equipSpeed, int equipDefence)
        {
            this._userCardId = userCardId;
            this._deckOrderNumber = deckOrderNumber;
            this._defultOrderNumber = defultOrderNumber;

            this._attackParam = attackParam;
            this._speedParam = speedParam;
            this._defenceParam = defenceParam;

            this._userEquipmentId = userEquipmentId;

            this._equipmentAttackParam = equipAttack <= 0 ? 0 : equipAttack;
            this._equipmentSpeedParam = equipSpeed <= 0 ? 0 : equipSpeed;
            this._equipmentDefenceParam = equipDefence <= 0 ? 0 : equipDefence;
        }

        /// <summary>
        /// -1 means "keep the current default order"; any other value replaces it.
        /// </summary>
        public void setCharaData(int userCardId, int defultOrderNumber = -1)
        {
            this._userCardId = userCardId;

            if (defultOrderNumber != -1)
            {
                this._defultOrderNumber = defultOrderNumber;
            }
        }

        /// <summary>
        /// Returns true when the entries differ: any of card ID, display order or default order not
        /// matching. Stats and equipment are not compared.
        /// </summary>
        public bool isComparison(MatchingDeckParam param)
        {
            if (param._userCardId == this._userCardId && param._deckOrderNumber == this._deckOrderNumber && param._defultOrderNumber == this._defultOrderNumber)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 文章化
        /// </summary>
        /// <returns>The serialize.</returns>
        public string Serialize()
        {
            return this._userCardId + "-" + this._defultOrderNumber;
        }
    }
}
