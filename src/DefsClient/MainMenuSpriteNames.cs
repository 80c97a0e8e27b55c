namespace DefsClient
{
    /// <summary>
    /// Sprite names for the main menu atlas. The tab button names use the same strings as in
    /// CommonSpriteNames, but they are looked up in a different atlas.
    /// </summary>
    public class MainMenuSpriteNames
    {
        /// <summary>
        /// 名称順ボタン 青
        /// </summary>
        public static readonly string BTN_VAN = "btn_van";
        /// <summary>
        /// 昇順降順ボタン ON
        /// </summary>
        public static readonly string BTN_SORT_ON = "btn_sort_on";
        /// <summary>
        /// 昇順降順ボタン OFF
        /// </summary>
        public static readonly string BTN_SORT_OFF = "btn_sort_off";
        /// <summary>
        /// タブボタン ON
        /// </summary>
        public static readonly string BTN_TAB_ON = "btn_tab_on";
        /// <summary>
        /// タブボタン OFF
        /// </summary>
        public static readonly string BTN_TAB_OFF = "btn_tab_off";
    }
}
