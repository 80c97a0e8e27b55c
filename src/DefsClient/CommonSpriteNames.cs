namespace DefsClient
{
    /// <summary>
    /// Sprite names in the common atlas. Each value must match a sprite name in that atlas exactly.
    /// BTN_TAB_ON and BTN_TAB_OFF use the same strings as in MainMenuSpriteNames.
    /// </summary>
    public class CommonSpriteNames
    {
        /// <summary>
        /// ポップアップ背景（寝てるほうの子供）
        /// </summary>
        public static readonly string BANA_BACK = "bana_back";
        /// <summary>
        /// ポップアップ背景（ハガキ持ってるほうの子供）
        /// </summary>
        public static readonly string BANA_MAIN1 = "bana_main_1";
        /// <summary>
        /// ポップアップ背景（立っているほうの子供）
        /// </summary>
        public static readonly string BANA_MAIN2 = "bana_main_2";
        /// <summary>
        /// ポップアップ見出し背景
        /// </summary>
        public static readonly string BANA_TITLE = "bana_title";
        /// <summary>
        /// 汎用ボタン（背景透過）
        /// </summary>
        public static readonly string BTN = "btn";
        /// <summary>
        /// ページ戻りボタン
        /// </summary>
        public static readonly string BTN_ARROW_LEFT = "btn_arrow_left";
        /// <summary>
        /// ページ送りボタン
        /// </summary>
        public static readonly string BTN_ARROW_RIGHT = "btn_arrow_right";
        /// <summary>
        /// 白色ページ戻りボタン
        /// </summary>
        public static readonly string BTN_ARROW_WHITE_LEFT = "btn_arrowWhite_left";
        /// <summary>
        /// 白色ページ送りボタン
        /// </summary>
        public static readonly string BTN_ARROW_WHITE_RIGHT = "btn_arrowWhite_right";
        /// <summary>
        /// 非活性化ボタン（灰色）
        /// </summary>
        public static readonly string BTN_M_LIGHTBLUE_DW = "btn_m_lightblue_dw";
        /// <summary>
        /// トグルボタン OFF
        /// </summary>
        public static readonly string BTN_OFF = "btn_off";
        /// <summary>
        /// トグルボタン ON
        /// </summary>
        public static readonly string BTN_ON = "btn_on";
        /// <summary>
        /// タブボタン ON
        /// </summary>
        public static readonly string BTN_TAB_ON = "btn_tab_on";
        /// <summary>
        /// タブボタン OFF
        /// </summary>
        public static readonly string BTN_TAB_OFF = "btn_tab_off";
        /// <summary>
        /// 小ボタン
        /// </summary>
        public static readonly string BTN_SMALL = "btn_small";

        /// <summary>
        /// 白×灰ボタン六角形
        /// </summary>
        public static readonly string BTN_SS_GREY = "btn_ss_grey";
        /// <summary>
        /// 白×灰ボタン角丸四角
        /// </summary>
        public static readonly string BTN_SS_BLUE = "btn_ss_blue";
        /// <summary>
        /// 白ボタン角丸四角
        /// </summary>
        public static readonly string BTN_SS_WHITE = "btn_ss_white";
        /// <summary>
        /// 規約ボタン
        /// </summary>
        public static readonly string BTN_KIYAKU = "btn_kiyaku";
        /// <summary>
        /// スピーカーアイコン
        /// </summary>
        public static readonly string ICON_VOICE = "icon_voice";
        /// <summary>
        /// フレンドアイコン
        /// </summary>
        public static readonly string ICON_FRIEND = "icon_friend";
        /// <summary>
        /// 応援ポイントアイコン
        /// </summary>
        public static readonly string ICON_SUPPORTER = "icon_supporter";
        /// <summary>
        /// 新アイコン
        /// </summary>
        public static readonly string IMAGE_NEW = "image_new";
        /// <summary>
        /// ポップアップ背景
        /// </summary>
        public static readonly string POP_BG = "pop_bg";
        /// <summary>
        /// ポップアップタイトル背景
        /// </summary>
        public static readonly string POP_TITLE = "pop_title";

        /// <summary>
        /// 食卓メニュー プロフィールの絵
        /// </summary>
        public static readonly string MENU_PROFILE = "menu_profile";
        /// <summary>
        /// 食卓メニュー システムの絵
        /// </summary>
        public static readonly string MENU_SYSTEM = "menu_system";
        /// <summary>
        /// 食卓メニュー アイテムの絵
        /// </summary>
        public static readonly string MENU_ITEM = "menu_item";
        /// <summary>
        /// 食卓メニュー サポートの絵
        /// </summary>
        public static readonly string MENU_SUPPORT = "menu_support";
        /// <summary>
        /// 食卓メニュー ショップの絵
        /// </summary>
        public static readonly string MENU_SHOP = "menu_shop";


        /**
         * 汎用ボタン 無音ではない
         */
        /// <summary>
        /// 自キャラクター再生ボタン ミュート
        /// </summary>
        public static readonly string BUTTON_SOUND_BLUE = "btn_sound_blue";
        /// <summary>
        /// 自キャラクター再生ボタン 消音
        /// </summary>
        public static readonly string BUTTON_SOUND_GREY = "btn_sound_grey";
        /// <summary>
        /// LEDボタン
        /// </summary>
        public static readonly string BTN_S_LED = "btn_s_led";
    }
}
