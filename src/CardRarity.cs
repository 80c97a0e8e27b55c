/// <summary>
/// カードのレアリティ. The values are the master data's rarity numbers, and the names build the
/// max-level keys (e.g. "SR" + "LimitBreak" + count).
/// </summary>
public enum CardRarity
{
	N = 10,
	R = 20,
	SR = 30,
	SSR = 40,
	UR = 50,
}
