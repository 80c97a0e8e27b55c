namespace DefsCache
{
    /// <summary>
    /// Keys of the quest and boss battle animation screens.
    /// </summary>
    class QuestAnim
    {
        public static readonly string ATTACK_TYPE = "QuestAnim_ATTACK_TYPE";
        public static readonly string IS_APPEAR_RAIDBOSS = "QuestAnim_IS_APPEAR_RAIDBOSS";
        public static readonly string IS_CHOICE_RAIDBOSS = "QuestAnim_IS_CHOICE_RAIDBOSS";
        public static readonly string IS_FULL_ATTACK = "QuestAnim_IS_FULL_ATTACK";
        public static readonly string RAID_BOSS_BATTLE_ID = "QuestAnim_RAID_BOSS_BATTLE_ID";
        public static readonly string SELECT_RAIDBOSS_LOSE = "QuestAnim_SELECT_RAIDBOSS_LOSE";
        public static readonly string SELECT_RAID_BATTLE_ID = "QuestAnim_SELECT_RAID_BATTLE_ID";
        public static readonly string SELECT_STAGEBOSS_LOSE = "QuestAnim_SELECT_STAGEBOSS_LOSE";
        public static readonly string SELECT_STAGE_BATTLE_ID = "QuestAnim_SELECT_STAGE_BATTLE_ID";
        public static readonly string STAGE_BOSS_BATTLE_ID = "QuestAnim_STAGE_BOSS_BATTLE_ID";
        public static readonly string STAGE_ID = "QuestAnim_STAGE_ID";
        public static readonly string STAGE_STAMINA = "QuestAnim_STAGE_STAMINA";
    }
}
