namespace DefsCache
{
    /// <summary>
    /// Keys of the rival history screen.
    /// </summary>
    class RivalHistory
    {
        public static readonly string IS_REMUNERATION = "RivalHistory_IS_REMUNERATION";
        public static readonly string RETUREN_REWARDLIST = "RivalHistory_RETUREN_REWARDLIST";
    }
}
