namespace DefsCache
{
    /// <summary>
    /// Keys of the event top screen.
    /// </summary>
    class EventTop
    {
        public static readonly string EVENT_ID = "EventTop_EVENT_ID";
    }
}
