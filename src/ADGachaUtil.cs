/// <summary>
/// Tabs of the draw screen; None is the default zero value.
/// </summary>
public enum GachaTabType
{
	None,
	Rare,
	Friend,
	Ticket,
	Event
}

/// <summary>
/// Rarity tiers numbered 0 to 3 in declaration order, N first.
/// </summary>
public enum GachaRarity
{
	N,
	R,
	SR,
	SSR
}
