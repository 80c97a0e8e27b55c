/*
 * Snapshot of the player's level, experience, action and battle points, currencies and event item
 * count, rebuilt whole after each server response.
 */
namespace Torrenia.Fc.Communication
{
	public class UserStatusInfo
	{
		public int Level { get; set; }
		
		public int Exp { get; set; }
		
		public int LevelExp { get; set; }
		
		public int NextExp { get; set; }
		
		public int ActionPt { get; set; }
		
		public int ActionMax { get; set; }
		
		public int BattlePt { get; set; }
		
		public int BattleMax { get; set; }
		
		public int Wallet { get; set; }
		
		public int Money { get; set; }
		
		public int GachaPt { get; set; }
		
		public int EventItem { get; set; }
	}
}
