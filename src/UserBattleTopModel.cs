/// <summary>
/// Read-only summary of the top screen, built on each successful FetchUserBattleTopInfo from
/// rank_info, ranking_info, deck_info and use_bp. RankCount takes the rank argument (rank_id), and
/// BattlePoint takes point (rank_pt). UserBattle compares UseBP with the scene manager's battle
/// points before starting a battle.
/// </summary>
public class UserBattleTopModel
{
	public UserBattleTopModel(int mRank, int wRank, string mLimit, string wLimit, int rank, int point, string itemName, int itemNum, int[] cardIds, int needPt, string bonusText, int useBP)
	{
		MounthlyRanking = mRank;
		WeeklyRanking = wRank;
		MounthlyLimit = mLimit;
		WeeklyLymit = wLimit;
		BattlePoint = point;
		RankCount = rank;
		RewardItemName = itemName;
		RewardItemNameNum = itemNum;
		BonusText = bonusText;
		NeedPt = needPt;
		deckCardId = cardIds;
		UseBP = useBP;
	}

	public int[] deckCardId { get; private set; }
	public int MounthlyRanking { get; private set; }
	public int WeeklyRanking { get; private set; }
	public string MounthlyLimit { get; private set; }
	public string WeeklyLymit { get; private set; }
	public int RankCount { get; private set; }
	public int BattlePoint { get; private set; }
	public string RewardItemName { get; private set; }
	public int RewardItemNameNum { get; private set; }
	public string BonusText { get; private set; }
	public int NeedPt { get; private set; }
	public int UseBP { get; private set; }

}
