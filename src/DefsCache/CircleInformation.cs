namespace DefsCache
{
    /// <summary>
    /// Keys of the cached circle information.
    /// </summary>
    class CircleInformation
    {
        public static readonly string CIRCLE_FACILITY_MASTER = "CircleInformation_CIRCLE_FACILITY_MASTER";
        public static readonly string CIRCLE_INFO = "CircleInformation_CIRCLE_INFO";
        public static readonly string CIRCLE_INFO_STATUS = "CircleInformation_CIRCLE_INFO_STATUS";
    }
}
