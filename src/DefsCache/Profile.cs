/*
 * One static readonly key; its value "ProfileMid" differs from the field name MID.
 */
namespace DefsCache
{
    class Profile
    {
        /// <summary>プロフィールmID</summary>
        public static readonly string MID = "ProfileMid";
    }
}
