namespace DefsCache
{
    /// <summary>
    /// Keys of the gacha screens.
    /// </summary>
    class Gacha
    {
        public static readonly string IS_FRIEND_SKIP_ANIM = "Gacha_IS_FRIEND_SKIP_ANIM";
        public static readonly string SELECT_GROUP_ID = "Gacha_SELECT_GROUP_ID";
    }
}
