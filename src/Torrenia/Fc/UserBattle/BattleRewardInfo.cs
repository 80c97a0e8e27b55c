/*
 * Data for one reward tier: reward type, rank range and the items granted, with a nested class
 * describing each item.
 */
namespace Torrenia.Fc.UserBattle
{
	using System;

	public class BattleRewardInfo
	{
		public RewardType Type { get; private set; } 

		public int StartLevel{ get; private set; }

		public int EndLevel{ get; private set; }

		public BattleRewardItemInfo[] RewardList { get; private set; }

		/// <summary>
		/// Callers pass endLevel before startLevel, the reverse of the property order.
		/// </summary>
		public BattleRewardInfo(RewardType type, int endLevel, int startLevel, BattleRewardItemInfo[] itemList)
		{
			this.Type = type;

			this.StartLevel = startLevel;

			this.EndLevel = endLevel;

			this.RewardList = itemList;
		}

		public class BattleRewardItemInfo
		{
			private const string RewardItemIdentifier = "I";

			private const string RewardCharacterIdentifier = "C";

			public enum RewardItemType
			{
				Card,
				Item,
			}

			public RewardItemType RewardType { get; private set; }

			public int Id { get; private set; }

			public int Num { get; private set; }

			public string Name { get; private set; }

			public int? Rarity { get; private set; }

			public int? Element { get; private set; }

			public BattleRewardItemInfo(string type, int id, string name, int num)
			{
				this.Id = id;
				this.Num = num;
				this.Name = name;

				// "C" maps to a card and "I" to an item; any other string leaves RewardType at its
				// default value, Card.
				switch (type)
				{
					case "C":
						this.RewardType = RewardItemType.Card;
						break;
					case "I":
						this.RewardType = RewardItemType.Item;
						break;
				}
			}
		}
	}
}
