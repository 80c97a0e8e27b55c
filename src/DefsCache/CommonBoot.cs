namespace DefsCache
{
    /// <summary>
    /// Keys of the boot data.
    /// </summary>
    class CommonBoot
    {
        public static readonly string BOOT_VER = "CommonBoot_BOOT_VER";
    }
}
