namespace DefsCache
{
    /// <summary>
    /// Keys of the card and deck chosen on one screen for the next.
    /// </summary>
    class Card
    {
        public static readonly string SELECT_DECK = "Card_SELECT_DECK";
        public static readonly string SELECT_MATCHING_DECK = "Card_SELECT_MATCHING_DECK";
        public static readonly string SELECT_USER_CARD = "Card_SELECT_USER_CARD";
        public static readonly string SELECT_USER_CARD_MANAGER = "Card_SELECT_USER_CARD_MANAGER";
    }
}
