/// <summary>
/// Defines thumbnail text keys from 3000 to 3003, and the status keys read for thumbnail display,
/// numbered 0 to 85 with character stats first and equipment stats from 48.
/// </summary>
public enum ThumbnailTextType
{
    /// <summary>
    /// Text keys sit apart from the status keys, which also have their own EvadeText at 38 and
    /// TechniqueText at 43.
    /// </summary>
    TechniqueText = 3000,
    EvadeText = 3001,

    //装備アイテム追加
    EquipmentTechniqueText = 3002,
    EquipmentEvadeText = 3003
}


/// <summary>
/// Thumbnail画像表示用のステータス
/// </summary>
public enum ThumbnailStatus
{
    /// <summary>
    /// Values are explicit and dense, and ThumbnailSortType aliases several of them, so renumbering
    /// here changes sort values too.
    /// </summary>
    Level = 0,
    MaxLevel = 1,
    Rarity = 2,
    Cost = 3,
    Element = 4,
    LimitBreakCount = 5,
    LimitBreakCountMax = 6,
    FriendshipPoint = 7,
    Price = 8,
    /// <summary>
    /// Stats 9 to 15 run HP, attack, speed, defense, recovery, evade, technique; the Add counts at
    /// 16 to 21 skip recovery.
    /// </summary>
    CalculationHp = 9,
    CalculationAttack = 10,
    CalculationSpeed = 11,
    CalculationDefault = 12,
    CalculationRecovery = 13,
    CalculationEvade = 14,
    CalculationTechnique = 15,
    AddHpCount = 16,
    AddAttackCount = 17,
    AddSpeedCount = 18,
    AddDefenseCount = 19,
    AddTechniqueCount = 20,
    AddEvadeCount = 21,
    /// <summary>
    /// From 22, each stat has a Trend, Default and Max triple, and evade and technique add a value
    /// and a text key, such as Evade at 37 and EvadeText at 38.
    /// </summary>
    HpTrend = 22,
    HpDefault = 23,
    HpMax = 24,
    AttackTrend = 25,
    AttackDefault = 26,
    AttackMax = 27,
    SpeedTrand = 28,
    SpeedDefault = 29,
    SpeedMax = 30,
    DefenseTrend = 31,
    DefenseDefault = 32,
    DefenseMax = 33,
    EvadeTrend = 34,
    EvadeDefault = 35,
    EvadeMax = 36,
    Evade = 37,
    EvadeText = 38,
    TechniqueTrend = 39,
    TechniqueDefault = 40,
    TechniqueMax = 41,
    Technique = 42,
    TechniqueText = 43,
    RecoveryTrend = 44,
    RecoveryDefault = 45,
    RecoveryMax = 46,
    CriticalPercent = 47,
    /// <summary>
    /// Equipment keys repeat the character layout without HP, recovery or friendship entries; for
    /// example, EquipmentCalculationAttack is 56.
    /// </summary>
    EquipmentLevel = 48,
    EquipmentMaxLevel = 49,
    EquipmentRarity = 50,
    EquipmentCost = 51,
    EquipmentElement = 52,
    EquipmentLimitBreakCount = 53,
    EquipmentLimitBreakCountMax = 54,
    EquipmentPrice = 55,
    EquipmentCalculationAttack = 56,
    EquipmentCalculationSpeed = 57,
    EquipmentCalculationDefence = 58,
    EquipmentCalculationEvade = 59,
    EquipmentCalculationTechnique = 60,
    EquipmentAddAttackCount = 61,
    EquipmentAddSpeedCount = 62,
    EquipmentAddDefenseCount = 63,
    EquipmentAddTechniqueCount = 64,
    EquipmentAddEvadeCount = 65,
    EquipmentAttackTrend = 66,
    EquipmentAttackDefault = 67,
    EquipmentAttackMax = 68,
    EquipmentSpeedTrand = 69,
    EquipmentSpeedDefault = 70,
    EquipmentSpeedMax = 71,
    EquipmentDefenseTrend = 72,
    EquipmentDefenseDefault = 73,
    EquipmentDefenseMax = 74,
    EquipmentEvadeTrend = 75,
    EquipmentEvadeDefault = 76,
    EquipmentEvadeMax = 77,
    EquipmentEvade = 78,
    EquipmentEvadeText = 79,
    EquipmentTechniqueTrend = 80,
    EquipmentTechniqueDefault = 81,
    EquipmentTechniqueMax = 82,
    EquipmentTechnique = 83,
    EquipmentTechniqueText = 84,
    EquipmentCriticalPercent = 85,
}
