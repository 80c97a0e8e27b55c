namespace DefsCache
{
    /// <summary>
    /// Keys of the communication event screen.
    /// </summary>
    class CommunicationEvent
    {
        public static readonly string EVENT_ID = "CommunicationEvent_EVENT_ID";
    }
}
