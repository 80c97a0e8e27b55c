/*
 * Holds the circle side of an event: the circle's ranking and points, and its ranking reward
 * bands. It also has builders that turn reward bands or circle rankings into NodeInfoList data for
 * scrolling list views. CircleEventModel is filled in two separate calls: DeSerialize reads rank
 * and points, and setCircleRewardModelList reads the bands, so the reward list stays null until
 * the second call. CircleEventRankingModel is one row of the circle ranking, read from circle info
 * keys plus a leader card used for its thumbnail.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Torrenia.Fc.CircleEvent{
    public class CircleEventModel {

        public int CircleEventRanking {
            get {
                return circleEventRanking;
            }
        }

        public int CircleEventPoint {
            get {
                return circleEventPoint;
            }
        }

        public List<CircleEventRankingRewardModel> CircleEventRewardList {
            get {
                return circleEventRewardList;
            }
        }

        private int circleEventRanking;
        private int circleEventPoint;
        private List<CircleEventRankingRewardModel> circleEventRewardList;

        public void DeSerialize(Dictionary<string, object> jsonObj) {

            circleEventRanking = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.CircleEvent.CIRCLE_EVENT_RANK);
            circleEventPoint = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.CircleEvent.CIRCLE_EVENT_POINT);
        }

        public void setCircleRewardModelList(Dictionary<string, object> jsonObj) {
            // Each call starts a new list, so rewards from an earlier call are dropped rather than
            // appended to.
            circleEventRewardList = new List<CircleEventRankingRewardModel>();
            List<Dictionary<string, object>> dicList = new List<Dictionary<string, object>>();
            dicList = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.CircleEvent.CIRCLE_RANKING_REWARD_LIST);
            foreach (Dictionary<string, object> dic in dicList) {
                CircleEventRankingRewardModel model = new CircleEventRankingRewardModel();
                model.DeSerialize(dic);
                circleEventRewardList.Add(model);
            }
        }

        /// <summary>
        /// サークルイベントランキング報酬リストを作成する
        /// </summary>
        /// <param name="eventModel"></param>
        /// <returns></returns>
        public NodeInfoList creatNodeInfoListCircleRankingRewardPopup(AccumulatedPointsEventModel eventModel) {
            NodeInfoList nodeInfoList = new NodeInfoList();
            List<NodeInfo> nodeInfoLst = new List<NodeInfo>();

            // Reads the bands from the passed model's circleEventModel, not from this instance, so
            // that object must already have run setCircleRewardModelList. Each band adds two
            // entries in order: a header view carrying the band, then a reward view with one node
            // per reward. Two bands of 3 and 1 rewards give four NodeInfos: header, 3-node row,
            // header, 1-node row.
            foreach (CircleEventRankingRewardModel model in eventModel.circleEventModel.CircleEventRewardList) {
                {
                    NodeInfo nodeInfo = new NodeInfo();
                    nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.EVENT_RANKING_REWARD_HEADER_VIEW;
                    NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
                    nodeData._prfabName = DefsClient.NodeDataPrefabPaths.CIRCLE_EVENT_RANK_REWARD_HEADER_NODE;
                    nodeData._data = model;
                    nodeInfo._nodeDataList.Add(nodeData);

                    nodeInfoLst.Add(nodeInfo);
                }
                {
                    NodeInfo nodeInfo = new NodeInfo();
                    nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.EVENT_RANKING_REWARD_VIEW;

                    foreach (CircleEventRankingRewardModel.RewardInfo data in model.RewardInfoList) {
                        NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
                        nodeData._prfabName = DefsClient.NodeDataPrefabPaths.CIRCLE_EVENT_RANKING_REWARD_NODE;
                        nodeData._data = data;
                        nodeInfo._nodeDataList.Add(nodeData);
                    }
                    nodeInfoLst.Add(nodeInfo);
                }
            }

            // The list is attached only after every band has been added; with no bands, the result
            // holds an empty list.
            nodeInfoList._nodeInfoList = nodeInfoLst;


            return nodeInfoList;
        }

        /// <summary>
        /// サークルイベントランキング情報リストを作成する
        /// </summary>
        /// <param name="circleEventRankModelList"></param>
        /// <returns></returns>
        public NodeInfoList createNodeInfoListCircleEventRank(List<CircleEventRankingModel> circleEventRankModelList) {
            NodeInfoList nodeInfoList = new NodeInfoList();
            List<NodeInfo> nodeInfoLst = new List<NodeInfo>();
            // All rankings go into one NodeInfo of the ranking view, one node each in list order,
            // so an empty input still yields one NodeInfo with no nodes added.
            NodeInfo nodeInfo = new NodeInfo();
            nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.EVENT_RANKING_VIEW;
            foreach (CircleEventRankingModel model in circleEventRankModelList) {
                NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
                nodeData._prfabName = DefsClient.NodeDataPrefabPaths.CIRCLE_EVENT_RANKING_NODE;
                nodeData._data = model;
                nodeInfo._nodeDataList.Add(nodeData);
            }
            nodeInfoLst.Add(nodeInfo);
            nodeInfoList._nodeInfoList = nodeInfoLst;

            return nodeInfoList;
         }
    }


    public class CircleEventRankingModel {
        public int CircleId {
            get {
                return circleId;
            }
        }

        public int CircleRanking {
            get {
                return circleRanking;
            }
        }

        public int CirclePoint {
            get {
                return circlePoint;
            }
        }

        public int CircleLevel {
            get {
                return circleLevel;
            }
        }

        public string CircleName {
            get {
                return circleName;
            }
        }

        public Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo ThumbnailInfo {
            get {
                return thumbnailInfo;
            }
        }

        private int circleId;
        private int circleRanking;
        private int circlePoint;
        private int circleLevel;
        private string circleName;
        private Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo thumbnailInfo;

        /// <summary>
        /// Rank comes from the event's ranking key, while id, points, level and name come from
        /// circle info keys; points are read from the circle's total experience entry.
        /// </summary>
        public void DeSerialize(Dictionary<string, object> jsonObj) {
            circleId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Circle.CircleInfo.CIRCLE_ID);
            circleRanking = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RANKING);
            circlePoint = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Circle.CircleInfo.TOTAL_EXPERIENCE);
            circleLevel = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Circle.CircleInfo.CIRCLE_LEVEL);
            circleName = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Circle.CircleInfo.CIRCLE_NAME);

            // A fresh thumbnail info is built on every call and filled from the leader card
            // sub-object.
            thumbnailInfo = new Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo();
            thumbnailInfo.setUserCardInformation(JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.Circle.CircleInfo.LEADER_CARD));
        }
    }
}
