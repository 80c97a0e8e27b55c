namespace DefsCache
{
    /// <summary>
    /// Keys of the card composition choices and API results.
    /// </summary>
    class CardCompo
    {
        public static readonly string SELECT_CARD_TYPE = "CardCompo_SELECT_CARD_TYPE";
        public static readonly string SELECT_TYPE = "CardCompo_SELECT_TYPE";
        public static readonly string SELECT_USER_CARD_ID = "CardCompo_SELECT_USER_CARD_ID";
        public static readonly string SELECT_USER_EQUIPMENT_ID = "CardCompo_SELECT_USER_EQUIPMENT_ID";
        public static readonly string USER_CARD_API_CALL_RESULT = "CardCompo_USER_CARD_API_CALL_RESULT";
        public static readonly string USER_EQUIPMENT_API_RESULT = "CardCompo_USER_EQUIPMENT_API_RESULT";
    }
}
