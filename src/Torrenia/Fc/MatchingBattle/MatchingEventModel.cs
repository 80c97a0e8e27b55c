/*
 * Keeps a player's matching-event figures (daily and midterm ranks, total win points and daily
 * points) and the two reward tables used by the event's ranking popups. DeSerialize fills the
 * figures from a nested info object. setMatchingRewardModelList and
 * setMatchingMidtermRewardModelList each parse one reward array from a separate JSON object. A
 * setter must have run on the model reached through the eventModel argument before the matching
 * create method is called, because a foreach over a null list throws. The create methods turn each
 * tier into a header node followed by a node holding the tier's rewards.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.MatchingBattle
{
	public class MatchingEventModel : Model	
	{
		public int		_dailyRank { get; private set; }
		public int 		_midtermRank { get; private set; }

		public int 		_totalWinPoint { get; private set; }
		public int 		_dailyPoint { get; private set; }
		
		List<MatchingEventRewardModel> matchingRewardList;
		public List<MatchingEventRewardModel> MatchingRewardList 
		{
			get { return matchingRewardList; }
			private set { matchingRewardList = value; }
		}
		
		List<MatchingEventMidtermRewardModel> matchingMidtermRewardList;
		public List<MatchingEventMidtermRewardModel> MatchingMidtermRewardList 
		{
			get { return matchingMidtermRewardList; }
			private set { matchingMidtermRewardList = value; }
		}
		
		
		public MatchingEventModel()
		{
		}
		
		public override void DeSerialize(Dictionary < string, object > jsonObj)
		{
			Dictionary<string, object> MatchingEventInfo = JsonObject.GetJsonDicForKey( jsonObj, DefsJsonKey.AccumulatedPointsEventTop.MatchingEventModel.MATCHING_EVENT_INFO);
			// If the info object is absent, all four figures keep their earlier values, which are
			// 0 on a new instance.
			if(MatchingEventInfo != null)
			{
				_dailyRank = JsonObject.GetIntegerForKey( MatchingEventInfo, DefsJsonKey.AccumulatedPointsEventTop.MatchingEventModel.DAILY_RANK);
				_midtermRank = JsonObject.GetIntegerForKey( MatchingEventInfo, DefsJsonKey.AccumulatedPointsEventTop.MatchingEventModel.MIDTERM_RANK);
				_totalWinPoint = JsonObject.GetIntegerForKey(MatchingEventInfo, DefsJsonKey.AccumulatedPointsEventTop.MatchingEventModel.TOTAL_WIN_POINT);
				_dailyPoint = JsonObject.GetIntegerForKey( MatchingEventInfo, DefsJsonKey.AccumulatedPointsEventTop.MatchingEventModel.DAILY_POINT);
			}
		}
		
		public void setMatchingRewardModelList(Dictionary<string, object> jsonObj)
		{
			// Each call replaces the list with a new one, so tiers from an earlier call are
			// dropped.
			matchingRewardList = new List<MatchingEventRewardModel>();
			List<Dictionary<string, object>> matchingRewardJsonObj =  new List<Dictionary<string, object>>();
			matchingRewardJsonObj = JsonObject.GetListJsonDicForKey( jsonObj, DefsJsonKey.AccumulatedPointsEventTop.MATCHING_REWARD_LIST);
			foreach (Dictionary<string, object> tmpMatchingRewardJson in matchingRewardJsonObj)
			{
				MatchingEventRewardModel model = new MatchingEventRewardModel();
				model.DeSerialize(tmpMatchingRewardJson);
				matchingRewardList.Add(model);
			}
			
		}
		
		public void setMatchingMidtermRewardModelList(Dictionary<string, object> jsonObj)
		{
			// Like the win-point setter, this replaces the midterm list on every call.
			matchingMidtermRewardList = new List<MatchingEventMidtermRewardModel>();
			List<Dictionary<string, object>> matchingMidtermRewardJsonObj =  new List<Dictionary<string, object>>();
			matchingMidtermRewardJsonObj = JsonObject.GetListJsonDicForKey( jsonObj, DefsJsonKey.AccumulatedPointsEventTop.MATCHING_MID_REWARD_LIST);
			foreach (Dictionary<string, object> tmplstMatchingMidtermRewardJson in matchingMidtermRewardJsonObj)
			{
				MatchingEventMidtermRewardModel model = new MatchingEventMidtermRewardModel();
				model.DeSerialize(tmplstMatchingMidtermRewardJson);
				matchingMidtermRewardList.Add(model);
			}
		}
		
		/// <summary>
		/// Reads the tiers from eventModel._matchingEventModel and not from this instance, so the
		/// result depends only on the argument. For each win-point tier it adds two NodeInfo
		/// entries in order: a header view whose single node carries the tier, then a reward view
		/// with one node per reward. Two tiers with three rewards and one reward give four entries
		/// holding 1, 3, 1 and 1 nodes.
		/// </summary>
		public NodeInfoList createNodeInfoListMatchingRankRewardPopup(AccumulatedPointsEventModel eventModel)
		{
			NodeInfoList nodeInfoList = new NodeInfoList();
			List<NodeInfo> nInfoList  = new List<NodeInfo>();
			foreach (MatchingEventRewardModel RankRewardModel in eventModel._matchingEventModel.MatchingRewardList)
			{
				NodeInfo headerNodeInfo = new NodeInfo();
				headerNodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.EVENT_RANKING_REWARD_HEADER_VIEW;
				NodeInfo.NodeData headerNodeData = new NodeInfo.NodeData();
				headerNodeData._prfabName = DefsClient.NodeDataPrefabPaths.MATCHING_WINPOINT_REWARD_HEADER_NODE;
				headerNodeData._data = RankRewardModel;
				headerNodeInfo._nodeDataList.Add( headerNodeData);
				nInfoList.Add(headerNodeInfo);
				
				NodeInfo rewardNodeInfo = new NodeInfo();
				rewardNodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.EVENT_RANKING_REWARD_VIEW;
				foreach (MatchingEventRewardModel.WinPointRewardModel rewardModel in RankRewardModel._rewardModelList)
				{
					NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
					nodeData._prfabName = DefsClient.NodeDataPrefabPaths.MATCHING_WINPOINT_REWARD_NODE;
					nodeData._data = rewardModel;
					rewardNodeInfo._nodeDataList.Add( nodeData);
				}
				nInfoList.Add(rewardNodeInfo);
			}
			nodeInfoList._nodeInfoList = nInfoList;
			
			return nodeInfoList;
		}
		
		/// <summary>
		/// Same layout as the win-point builder, but it runs over the midterm tiers and uses the
		/// midterm header and reward node prefabs. Both builders use the same two view prefabs.
		/// </summary>
		public NodeInfoList createNodeInfoListMatchingMidtermRewardPopup(AccumulatedPointsEventModel eventModel)
		{
			NodeInfoList nodeInfoList = new NodeInfoList();
			List<NodeInfo> nInfoList  = new List<NodeInfo>();
			foreach (MatchingEventMidtermRewardModel RankRewardModel in eventModel._matchingEventModel.MatchingMidtermRewardList)
			{
				NodeInfo headerNodeInfo = new NodeInfo();
				headerNodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.EVENT_RANKING_REWARD_HEADER_VIEW;
				NodeInfo.NodeData headerNodeData = new NodeInfo.NodeData();
				headerNodeData._prfabName = DefsClient.NodeDataPrefabPaths.MATCHING_MIDTERM_REWARD_HEADER_NODE;
				headerNodeData._data = RankRewardModel;
				headerNodeInfo._nodeDataList.Add( headerNodeData);
				nInfoList.Add(headerNodeInfo);
				
				NodeInfo rewardNodeInfo = new NodeInfo();
				rewardNodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.EVENT_RANKING_REWARD_VIEW;
				foreach (MatchingEventMidtermRewardModel.WinPointMidtermRewardModel rewardModel in RankRewardModel._rewardModelList)
				{
					NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
					nodeData._prfabName = DefsClient.NodeDataPrefabPaths.MATCHING_MIDTERM_REWARD_NODE;
					nodeData._data = rewardModel;
					rewardNodeInfo._nodeDataList.Add( nodeData);
				}
				nInfoList.Add(rewardNodeInfo);
			}
			nodeInfoList._nodeInfoList = nInfoList;
			
			return nodeInfoList;
		}

		public override Dictionary < string, object > Serialize()
		{
			return null;
		}
	}
}
