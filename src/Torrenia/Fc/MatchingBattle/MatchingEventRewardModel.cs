/*
 * Parses one win-point reward tier from JSON: a win-point range from min to max and the rewards
 * for reaching it. The outer DeSerialize reads the range and then makes a nested
 * WinPointRewardModel for each entry of the reward array. Each nested model decodes its own type
 * code, name, id, count and level. Serialize returns null at both levels.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.MatchingBattle
{
	public class MatchingEventRewardModel : Model	
	{
		public class WinPointRewardModel : Model
		{
			public enum RewardType
			{
				NONE = -1,
				ITEM  = 1,
				CARD  = 2,
				EQUIPMENT = 3
			}
			
			public int 		_rewardId { get; private set; }
			public int 		_rewardNum { get; private set; }
			public int 		_rewardLevel { get; private set; }
			public string 	_rewardName { get; private set; }
			public ItemType _rewardType { get; private set; }
			
			public override void DeSerialize(Dictionary < string, object > jsonObj)
			{
				string rewardType = JsonObject.GetStringForKey( jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_TYPE);
				// I, C and E map to item, card and equipment. Any other code, or null, becomes
				// None.
				switch(rewardType)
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

				_rewardName = JsonObject.GetStringForKey( jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_NAME);
				_rewardId = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_ID);
				_rewardNum = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_NUM);
				_rewardLevel = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_LEVEL);
			}
			
			public override Dictionary < string, object > Serialize()
			{
				return null;
			}
			
			/// <summary>
			/// Gives the reward id only for items and equipment. A card or None reward returns 0
			/// whatever its id.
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
		
		public int 		_minWinPoint { get; private set; }
		public int 		_maxWinPoint { get; private set; }
		public List<WinPointRewardModel>		_rewardModelList { get; private set; }
		
		public MatchingEventRewardModel()
		{
		}
		
		public override void DeSerialize(Dictionary < string, object > jsonObj)
		{
			_minWinPoint = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.AccumulatedPointsEventTop.MatchingEventModel.WIN_POINT_MIN);
			_maxWinPoint = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.AccumulatedPointsEventTop.MatchingEventModel.WIN_POINT_MAX);
			
			// A fresh list on each call means a repeated DeSerialize replaces the rewards and does
			// not append to them.
			_rewardModelList = new List<WinPointRewardModel>();
			foreach(Dictionary <string, object> rewardJsonObj in JsonObject.GetListJsonDicForKey( jsonObj, "reward"))
			{
				var rewardModel = new WinPointRewardModel();
				rewardModel.DeSerialize(rewardJsonObj);
				_rewardModelList.Add(rewardModel);
			}
			
		}
		
		
		public override Dictionary < string, object > Serialize()
		{
			return null;
		}
		
	}
}
