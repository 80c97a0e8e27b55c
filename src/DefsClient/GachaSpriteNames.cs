namespace DefsClient
{
    /// <summary>
    /// Sprite names for the gacha screen. The names LINE_BLUE and LINE_PINK differ from their
    /// values "line_cheer" and "line_own", so lookups go by the value.
    /// </summary>
    public class GachaSpriteNames
    {
        /// <summary>
        /// 背景
        /// </summary>
        public static readonly string BG = "gacha_bg";
        /// <summary>
        /// ＬＥＤボタン・青
        /// </summary>
        public static readonly string BTN_BLUE = "btn_blue";
        /// <summary>
        /// ＬＥＤボタン・ピンク
        /// </summary>
        public static readonly string BTN_PINK = "btn_pink";
        /// <summary>
        /// ＬＥＤボタン・オレンジ
        /// </summary>
        public static readonly string BTN_ORANGE = "btn_orange";
        /// <summary>
        /// ＬＥＤボタン・赤
        /// </summary>
        public static readonly string BTN_RED = "btn_red";
        /// <summary>
        /// ＬＥＤボタン・グレー
        /// </summary>
        public static readonly string BTN_GRAY = "btn_gray";
        /// <summary>
        /// ＬＥＤボタン・詳細・青
        /// </summary>
        public static readonly string BTN_DETAIL_BLUE = "btn_detail_blue";
        /// <summary>
        /// ＬＥＤボタン・詳細・ピンク
        /// </summary>
        public static readonly string BTN_DETAIL_PINK = "btn_detail_pink";
        /// <summary>
        /// ＬＥＤボタン・詳細・オレンジ
        /// </summary>
        public static readonly string BTN_DETAIL_ORANGE = "btn_detail_orange";
        /// <summary>
        /// 星取表
        /// </summary>
        public static readonly string SEITOSYOUSAI = "gacha_seitosyousai";
        /// <summary>
        /// 期間文字画像
        /// </summary>
        public static readonly string KIKAN = "gacha_kikan";
        /// <summary>
        /// ダイヤ文字画像
        /// </summary>
        public static readonly string DIA_SYOZI = "gacha_dia_syozi";
        /// <summary>
        /// レア設定済文字画像
        /// </summary>
        public static readonly string RARE_GENNTEI_SUMI = "gacha_rare_genntei_sumi";
        /// <summary>
        /// フレンドポイント文字画像
        /// </summary>
        public static readonly string FRIENDPT_SYOZI = "gacha_friendpt_syozi";
        /// <summary>
        /// 詳細ボタン
        /// </summary>
        public static readonly string SYOUSAI = "gacha_syousai";
        /// <summary>
        /// 種別見出し・青
        /// </summary>
        public static readonly string KOUMOKU_BLUE = "koumoku_blue";
        /// <summary>
        /// 種別見出し・ピンク
        /// </summary>
        public static readonly string KOUMOKU_PINK = "koumoku_pink";
        /// <summary>
        /// 種別見出し・オレンジ
        /// </summary>
        public static readonly string KOUMOKU_ORANGE = "koumoku_orange";
        /// <summary>
        /// ライン・青
        /// </summary>
        public static readonly string LINE_BLUE = "line_cheer";
        /// <summary>
        /// ライン・ピンク
        /// </summary>
        public static readonly string LINE_PINK = "line_own";
        /// <summary>
        /// ライン・オレンジ
        /// </summary>
        public static readonly string LINE_ORANGE = "line_orange";
    }
}
