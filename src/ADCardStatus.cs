/*
 * Keys for reading card and equipment values: ICardStatus returns numbers by CardStatus, ids by
 * CardStatusId and flags by CardFlg. Each CardStatusSortType value equals the CardStatus or
 * CardStatusId value it sorts by. So a sort key and its stat key share one number.
 */
using UnityEngine;

internal interface ICardStatus
{
	int getCardStatus(CardStatus type);

	int getCardId(CardStatusId type);

	bool getCardFlg(CardFlg type);
}

public enum CardStatus
{
	Level,
	MaxLevel,
	Rarity,
	Cost,
	Element,
	LimitBreakCount,
	FriendshipPoint,
	Price,
	/// <summary>
	/// The explicit 8 equals its implicit position, so CardStatusSortType Attack through Evade (8
	/// to 12) match these members.
	/// </summary>
	CalculationAttack = 8,
	CalculationDefault,
	CalculationSpeed,
	CalculationTechnique,
	CalculationEvade,
	AddAttackCount,
	AddSpeedCount,
	AddDefenseCount,
	AddTechniqueCount,
	AddEvadeCount,
	AttackTrend,
	AttackDefault,
	AttackMax,
	DefenseTrend,
	DefenseDefault,
	DefenseMax,
	SpeedTrend,
	SpeedDefault,
	SpeedMax,
	TechniqueTrend,
	TechniqueDefault,
	TechniqueMax,
	EvadeTrend,
	EvadeDefault,
	EvadeMax,
	SkillLevel,
	EquipmentLevel,
	EquipmentMaxLevel,
	EquipmentRarity,
	EquipmentElement,
	EquipmentLimitBreakCount,
	EquipmentLimitBreakCountMax,
	EquipmentCalculationAttack,
	EquipmentCalculationSpeed,
	EquipmentCalculationDefence,
	EquipmentCalculationEvade,
	EquipmentCalculationTechnique,
	EquipmentAddAttackCount,
	EquipmentAddSpeedCount,
	EquipmentAddDefenseCount,
	EquipmentAddTechniqueCount,
	EquipmentAddEvadeCount,
	EquipmentAttackTrend,
	EquipmentAttackDefault,
	EquipmentAttackMax,
	EquipmentSpeedTrand,
	EquipmentSpeedDefault,
	EquipmentSpeedMax,
	EquipmentDefenseTrend,
	EquipmentDefenseDefault,
	EquipmentDefenseMax,
	EquipmentEvadeTrend,
	EquipmentEvadeDefault,
	EquipmentEvadeMax,
	EquipmentEvade,
	EquipmentEvadeText,
	EquipmentTechniqueTrend,
	EquipmentTechniqueDefault,
	EquipmentTechniqueMax,
	EquipmentTechnique,
	EquipmentTechniqueText,
	EquipmentCriticalPercent
}

public enum CardStatusSortType
{
	/// <summary>
	/// None and Level are both 0, so the two cannot be told apart by value.
	/// </summary>
	None = 0x0,
	CardId = 0x7D0,
	UserCardId = 0x7D1,
	Attack = 0x8,
	Defense = 0x9,
	Speed = 0xA,
	Technique = 0xB,
	Evade = 0xC,
	Rarity = 0x2,
	Level = 0x0,
	Element = 0x4,
	LimitBreak = 0x5,
	DearDegree = 0x6,
	/// <summary>
	/// These equal CardStatusId.EquipmentId and UserEquipmentId. The equipment keys below equal
	/// CardStatus ordinals, e.g. EquipmentEvade 0x2B = 43 = EquipmentCalculationEvade.
	/// </summary>
	EquipmentId = 0x7D5,
	UserEquipmentId = 0x7D6,
	EquipmentAttack = 0x28,
	EquipmentSpeed = 0x29,
	EquipmentDefense = 0x2A,
	EquipmentTechnique = 0x2C,
	EquipmentEvade = 0x2B,
	EquipmentRarity = 0x24,
	EquipmentLevel = 0x22,
	EquipmentElement = 0x25,
	EquipmentLimitBreak = 0x26
}

public enum CardStatusStr
{
	/// <summary>
	/// Starting at 100 puts these above every CardStatus ordinal, so text keys never collide with
	/// numeric keys.
	/// </summary>
	Name = 100,
	TechniqueText = 101,
	EvadeText = 102
}

public enum CardStatusId
{
	/// <summary>
	/// The 2000 range sits apart from the other key sets and matches the CardId and UserCardId sort
	/// keys.
	/// </summary>
	CardId = 2000,
	UserCardId = 2001,
	CharacterId = 2002,
	LeaderSkillId = 2003,
	CardSkillId = 2004,
	EquipmentId = 2005,
	UserEquipmentId = 2006
}
