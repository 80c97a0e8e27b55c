namespace DefsCache
{
    /// <summary>
    /// Keys of the item being used.
    /// </summary>
    class UseItem
    {
        public static readonly string ID = "UseItem_ID";
        public static readonly string USER_CARD_DETAIL_MODEL = "UseItem_USER_CARD_DETAIL_MODEL";
    }
}
