namespace DefsCache
{
    /// <summary>
    /// Keys of data shared by several screens.
    /// </summary>
    class Common
    {
        public static readonly string HOME_BOOT_INFO = "Common_HOME_BOOT_INFO";
    }
}
