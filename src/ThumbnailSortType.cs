/// <summary>
/// Thumbnail画像のソート項目
/// 計算値を利用するものに関してはアルゴリズム要検討
/// </summary>
public enum ThumbnailSortType {
	/// <summary>
	/// None is 4000, so it clashes with no id key in the 2000s and no status key from 0 to 85.
	/// </summary>
	None = 4000,
	/// <summary>
	/// Id sorts copy ThumbnailId's numbers and stat sorts alias ThumbnailStatus members, so casting
	/// a sort value gives the matching key.
	/// </summary>
	CardId = 2000,
	UserCardId = 2001,

	Level = ThumbnailStatus.Level,
	Hp = ThumbnailStatus.CalculationHp,
	Attack = ThumbnailStatus.CalculationAttack,
	Speed = ThumbnailStatus.CalculationSpeed,
	/// <summary>
	/// Defense maps to ThumbnailStatus.CalculationDefault, value 12.
	/// </summary>
	Defense = ThumbnailStatus.CalculationDefault,
	Cost = ThumbnailStatus.Cost,
	Recovery = ThumbnailStatus.CalculationRecovery,
	Rarity = ThumbnailStatus.Rarity,
	Element = ThumbnailStatus.Element,
	LimitBreak = ThumbnailStatus.LimitBreakCount,
	DearDegree = ThumbnailStatus.FriendshipPoint,
	Evade = ThumbnailStatus.CalculationEvade,
	Technique = ThumbnailStatus.CalculationTechnique,

	EquipmentId = 2003,
	UserEquipmentId = 2004,

	EquipmentAttack = ThumbnailStatus.EquipmentCalculationAttack,
	EquipmentSpeed = ThumbnailStatus.EquipmentCalculationSpeed,
	EquipmentDefense = ThumbnailStatus.EquipmentCalculationDefence,
	EquipmentTechnique = ThumbnailStatus.EquipmentCalculationTechnique,
	EquipmentEvade = ThumbnailStatus.EquipmentCalculationEvade,
	EquipmentCost = ThumbnailStatus.EquipmentCost,
	EquipmentRarity = ThumbnailStatus.EquipmentRarity,
	EquipmentLevel = ThumbnailStatus.EquipmentLevel,
	EquipmentElement = ThumbnailStatus.EquipmentElement,
	EquipmentLimitBreak = ThumbnailStatus.EquipmentLimitBreakCount,
}
