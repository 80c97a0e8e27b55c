/*
 * Describes one rank tier of event ranking rewards: its lowest and highest rank and the rewards
 * given to it. Each entry in the tier's reward list is parsed into a nested RewardModel, which
 * turns the reward type code into an ItemType. The header node shows the rank bounds, and the
 * reward node shows each RewardModel.
 */
using UnityEngine;
using System.Collections.Generic;
using Torrenia.Fc;

/// <summary>
/// Modelレイヤ ロジックが住むところ　JSONの構造の直下にあるparamに近づける。
/// V層から入ってきたオブジェクトの各変数がGet/Setできる。
/// 各V層の要素が必要とするプロパティを持ち、計算、正規化をして、提供する。
/// </summary>
public class CreateEventRankingRewardModel : Model
{
    //ランキング順位
    public int _minRank { get; private set; }
    public int _maxRank { get; private set; }
    //報酬リスト
    public List<RewardModel> _rewardModelList { get; private set; }

    /// <summary>
    /// デシリアライズ処理
    /// F層から受けたjsonObjを各々の変数へ格納する。
    /// </summary>
    /// <returns></returns>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // These are the tier's rank bounds; the header node shows a single rank when they are
        // equal and a range otherwise.
        _minRank = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RankingRewardModel.RANK_MIN);
        _maxRank = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RankingRewardModel.RANK_MAX);
        _rewardModelList = new List<RewardModel>();
        // Each entry of the reward list becomes its own RewardModel, added in JSON order.
        foreach (var data in JsonObject.GetListJsonDicForKey(jsonObj, "reward"))
        {
            RewardModel rewardModel = new RewardModel();
            rewardModel.DeSerialize(data);
            _rewardModelList.Add(rewardModel);
        }
    }


    public override Dictionary<string, object> Serialize()
    {
        return null;
    }


    public class RewardModel : Model
    {
        public enum RewardType
        {
            NONE = -1,
            ITEM = 1,// 任意のコイン等
            CARD = 2,//ユーザカード
            /// <summary>
            /// EQUIPMENT has no explicit value, so it follows CARD and equals 3.
            /// </summary>
            EQUIPMENT,//ユーザ装備
        }

        public int _rewardId { get; private set; }
        public int _rewardNum { get; private set; }
        public int _rewardLevel { get; private set; }

        public string _rewardName { get; private set; }
        public ItemType _rewardType { get; private set; }

        public override void DeSerialize(Dictionary<string, object> jsonObj)
        {
            var value = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_TYPE);

            switch (value)
            {
                case "I":
                    _rewardType = ItemType.Item;
                    break;
                case "C":
                    _rewardType = ItemType.Card;
                    break;
                case "E":
                    _rewardType = ItemType.Equipment;
                    break;
                default:
                    _rewardType = ItemType.None;
                    break;
            }
            _rewardName = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_NAME);
            _rewardId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_ID);
            _rewardNum = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_NUM);
            _rewardLevel = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_LEVEL);
        }

        public override Dictionary<string, object> Serialize()
        {
            return null;
        }
        /// <summary>
        /// Returns the reward id for Item and Equipment rewards and 0 for Card or None, so a card
        /// reward yields no item id.
        /// </summary>
        public int getItemId()
        {
            if (_rewardType == ItemType.Item)
            {
                return _rewardId;
            }
            if (_rewardType == ItemType.Equipment)
            {
                return _rewardId;
            }
            return 0;
        }
    }
}
