namespace DefsCache
{
    /// <summary>
    /// Keys under which API results are kept for the next screen.
    /// </summary>
    class ApiResultData
    {
        public static readonly string CARD_COMPOSITION_RESULT = "ApiResultData_CARD_COMPOSITION_RESULT";
        public static readonly string CARD_EVOLUTION_INFO = "ApiResultData_CARD_EVOLUTION_INFO";
        public static readonly string CARD_EVOLUTION_RESULT = "ApiResultData_CARD_EVOLUTION_RESULT";
        public static readonly string EXE_USER_CARD_EVO = "ApiResultData_EXE_USER_CARD_EVO";
        public static readonly string GACHA_RESULT = "ApiResultData_GACHA_RESULT";
        public static readonly string GET_DECK_LIST = "ApiResultData_GET_DECK_LIST";
        public static readonly string GET_MANTENANCE_MESSAGE = "ApiResultData_GET_MANTENANCE_MESSAGE";
        public static readonly string GET_SCENARIO_CHARA_LIST = "ApiResultData_GET_SCENARIO_CHARA_LIST";
        public static readonly string GET_TUTORIAL_INIT = "ApiResultData_GET_TUTORIAL_INIT";
        public static readonly string GET_USER_BATTLE_PLAY_DATA = "ApiResultData_GET_USER_BATTLE_PLAY_DATA";
        public static readonly string GET_USER_BATTLE_RESULT = "ApiResultData_GET_USER_BATTLE_RESULT";
        public static readonly string GET_USER_BATTLE_SUPPORT_DATA = "ApiResultData_GET_USER_BATTLE_SUPPORT_DATA";
        public static readonly string GET_USER_BATTLE_SUPPORT_LSIT = "ApiResultData_GET_USER_BATTLE_SUPPORT_LSIT";
        public static readonly string GET_USER_CARD_LIST = "ApiResultData_GET_USER_CARD_LIST";
        public static readonly string GET_USER_ITEM = "ApiResultData_GET_USER_ITEM";
    }
}
