/*
 * Two internal static readonly keys whose values start with capital UserBattle, unlike
 * UserBattle's keys.
 */
namespace DefsCache
{
    class UserBattleAnim
    {
        /// <summary>対人戦ID</summary>
        public static readonly string USER_BATTLE_ID = "UserBattleId";
        /// <summary>対人戦アニメーションモデル</summary>
        public static readonly string USER_BATTLE_MODEL = "UserBattleAnimModel";
    }
}
