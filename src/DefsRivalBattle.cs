/// <summary>
/// Rival battle definitions: which tab the rival history screen is pushed for, as RivalHistory
/// stores it under DefsCache.RivalHistory.IS_REMUNERATION (0 the battle history, 1 the rewards).
/// </summary>
public class DefsRivalBattle
{
	public enum Remuneration
	{
		Not = 0,
		Remuneration = 1,
	}
}
