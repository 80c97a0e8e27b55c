namespace DefsCache
{
    /// <summary>
    /// Keys of the quest chosen for the next screen.
    /// </summary>
    class SelectQuest
    {
        public static readonly string SELECT_QUEST_ID = "SelectQuest_SELECT_QUEST_ID";
        public static readonly string TRANSITION_TYPE = "SelectQuest_TRANSITION_TYPE";
    }
}
