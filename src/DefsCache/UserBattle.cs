/*
 * Five internal static readonly keys, each value prefixed userBattle. Casing differs between them:
 * SELECT_SUPPORT_MID stores "userBattleSupportMId" while SELECT_OPPONENT_MID stores
 * "userBattleOpponentMid", so any literal compared against them must match each exactly.
 */
namespace DefsCache
{
    class UserBattle
    {
        /// <summary>選択した対戦相手</summary>
        public static readonly string SELECT_OPPONENT_MID = "userBattleOpponentMid";
        /// <summary>サポートカード選択画面用mID</summary>
        public static readonly string SELECT_SUPPORT_MID = "userBattleSupportMId";
        /// <summary>デッキIDキー</summary>
        public static readonly string SELECT_DECK_ID = "userBattleDeckId";
        /// <summary>サポートカードデータキー</summary>
        public static readonly string SUPPORT_CARD_JSONOBJ_DATA = "userBattleSupportCardJsonObjData";
        /// <summary>対人戦結果表示データキー</summary>
        public static readonly string USER_BATTLE_RANK_RESULT = "userBattleRankResultData";
    }
}
