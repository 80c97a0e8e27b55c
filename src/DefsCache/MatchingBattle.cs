/*
 * Internal class holding one static readonly key, its value in snake_case.
 */
namespace DefsCache
{
    class MatchingBattle
    {
        /// <summary>選択中の対人戦デッキID</summary>
        public static readonly string SELECT_MATCHING_DECK = "select_matching_deck";
    }
}
