namespace DefsClient
{
    /// <summary>
    /// Paths to font assets under one prefix. For example, FOT_RODINNTLGPRO_B is
    /// "Font/FOT-RodinNTLGPro-B".
    /// </summary>
    public class FontPaths
    {
        /// <summary>
        /// This private prefix is prepended to every font name below.
        /// </summary>
        private static readonly string MAIN_PATH = "Font/";
        /// <summary>
        /// FOT-RodinNTLGPro-B フォント アセットファイルパス
        /// </summary>
        public static readonly string FOT_RODINNTLGPRO_B = MAIN_PATH + "FOT-RodinNTLGPro-B";
        /// <summary>
        /// FOT-RodinNTLGPro-DB フォント アセットファイルパス
        /// </summary>
        public static readonly string FOT_RODINNTLGPRO_DB = MAIN_PATH + "FOT-RodinNTLGPro-DB";
    }
}
