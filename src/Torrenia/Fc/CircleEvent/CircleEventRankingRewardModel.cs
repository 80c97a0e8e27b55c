/*
 * Describes one circle ranking reward band: a minimum and maximum rank and the rewards given
 * within it, each parsed from a JSON dictionary. DeSerialize reads the bounds, then builds a
 * RewardInfo for each entry of the reward list. Each RewardInfo decodes its own type code, name,
 * id, count and level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Torrenia.Fc.CircleEvent {
    public class CircleEventRankingRewardModel {

        public int MinRank {
            get {
                return minRank;
            }
        }

        public int MaxRank {
            get {
                return maxRank;
            }
        }

        public List<RewardInfo> RewardInfoList {
            get {
                return rewardInfoList;
            }
        }


        private int minRank;
        private int maxRank;
        private List<RewardInfo> rewardInfoList;


        public class RewardInfo {

            public int RewardId {
                get {
                    return rewardId;
                }
            }

            public int RewardNum {
                get {
                    return rewardNum;
                }
            }

            public int RewardLevek {
                get {
                    return rewardLevel;
                }
            }

            public string RewardName {
                get {
                    return rewardName;
                }
            }

            public ItemType RewardType {
                get {
                    return rewardType;
                }
            }
            
            private int rewardId;
            private int rewardNum;
            private int rewardLevel;
            /// <summary>
            /// Until DeSerialize runs, a RewardInfo has an empty name, ItemType.None and zeros.
            /// </summary>
            private string rewardName = string.Empty;
            private ItemType rewardType = ItemType.None;

            public void DeSerialize(Dictionary<string, object> jsonObj) {

                switch (JsonObject.GetStringForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_TYPE)) {
                    case "I":
                        rewardType = ItemType.Item;
                        break;

                    case "C":
                        rewardType = ItemType.Card;
                        break;

                    case "E":
                        rewardType = ItemType.Equipment;
                        break;

                    default:
                        rewardType = ItemType.None;
                        break;
                }

                rewardName = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_NAME);
                rewardId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_ID);
                rewardNum = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_NUM);
                rewardLevel = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_LEVEL);
            }
        }

        public void DeSerialize(Dictionary<string, object> jsonObj) {
            minRank = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RankingRewardModel.RANK_MIN);
            maxRank = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RankingRewardModel.RANK_MAX);
            // A new list is made on every call, so an earlier call's rewards are dropped; a band
            // whose reward array is empty ends with an empty list, not null.
            rewardInfoList = new List<CircleEventRankingRewardModel.RewardInfo>();

            foreach (Dictionary<string, object> data in JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RankingRewardModel.REWARD)) {
                RewardInfo model = new RewardInfo();
                model.DeSerialize(data);
                rewardInfoList.Add(model);
            }
        }
    }
}
