namespace DefsCache
{
    /// <summary>
    /// Keys of the quest screens.
    /// </summary>
    class Quest
    {
        public static readonly string START_QUEST_VIEW = "Quest_START_QUEST_VIEW";
    }
}
