/*
 * Parses one midterm ranking reward tier from JSON: a rank range from min to max and the rewards
 * for players inside it. The outer DeSerialize reads the range and then builds a new nested model
 * for each entry of the reward array. Each nested model parses its own type code, name, id, count
 * and level. Serialize returns null at both levels.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.MatchingBattle
{
	public class MatchingEventMidtermRewardModel : Model	
	{
		public class WinPointMidtermRewardModel : Model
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
				// The one-letter code maps I, C and E to item, card and equipment. Any other
				// value, or null, becomes None.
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
			/// Returns the reward id only for items and equipment. Cards and None give 0; for
			/// example, a card reward with id 500 returns 0.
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
		
		public int 		_minRank { get; private set; }
		public int 		_maxRank { get; private set; }
		public List<WinPointMidtermRewardModel>		_rewardModelList { get; private set; }

		public MatchingEventMidtermRewardModel()
		{
		}
		
		public override void DeSerialize(Dictionary < string, object > jsonObj)
		{
			_minRank = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RankingRewardModel.RANK_MIN);
			_maxRank = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RankingRewardModel.RANK_MAX);
			
			// The list is rebuilt on every call, so deserializing again replaces the earlier
			// rewards instead of adding to them.
			_rewardModelList = new List<WinPointMidtermRewardModel>();
			foreach(Dictionary <string, object> rewardJsonObj in JsonObject.GetListJsonDicForKey( jsonObj, "reward"))
			{
				var rewardModel = new WinPointMidtermRewardModel();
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
