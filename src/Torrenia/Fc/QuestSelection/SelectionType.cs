/*
 * Numbers quest sortie kinds: normal is 0, event 1 and rival 2.
 */
namespace Torrenia.Fc.QuestSelection {
    /// <summary>
    /// クエストの出撃タイプ
    /// </summary>
    public enum SelectionType
    {
        NormalQuest = 0,
        EventQuest = 1,
        Rival = 2,
    }
}
