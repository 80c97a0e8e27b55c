/*
 * Numbers quest list levels 1 to 5, from the chapter list down to sections, plus rivals.
 */
namespace Torrenia.Fc.QuestSelection {
    /// <summary>
    /// クエストの階層遷移のタイプ
    /// </summary>
    public enum QuestListType
    {
        ChapterList = 1,
        EventChapter = 2,
        Difficulty = 3,
        Section = 4,
        Rival = 5,
    }
}
