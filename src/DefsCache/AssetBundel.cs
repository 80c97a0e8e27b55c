namespace DefsCache
{
    /// <summary>
    /// Keys of the asset bundle list and the prefix of the cached text assets.
    /// </summary>
    class AssetBundel
    {
        public static readonly string ASSET_BUNDLE_LIST_KEY = "AssetBundel_ASSET_BUNDLE_LIST_KEY";
        public static readonly string TEXT_ASSET_ = "TEXT_ASSET_";
    }
}
