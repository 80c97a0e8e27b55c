namespace DefsCache
{
    /// <summary>
    /// Keys of the home screen.
    /// </summary>
    class Home
    {
        public static readonly string IS_GET_INCENTIVE = "Home_IS_GET_INCENTIVE";
        public static readonly string IS_HOME_NOTICE = "Home_IS_HOME_NOTICE";
    }
}
