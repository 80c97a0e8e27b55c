/*
 * Builds atlas resource paths by prefixing each asset name with the private ATLAS_PATH. Every
 * field is a static readonly string computed once at type initialization, so editing that prefix
 * relocates every path. SCENARIO_PATH alone ends in a slash and is a folder prefix: appending "x"
 * gives "Atlas/Scenario/x", while the other fields already name one atlas each.
 */
namespace DefsClient
{
    public class AtlasPaths
    {
        /// <summary>
        /// Must stay above every field that uses it: static initializers run in textual order, so a
        /// field declared earlier would read null here and get only its suffix, e.g. "GachaAtlas"
        /// instead of "Atlas/GachaAtlas".
        /// </summary>
        private static readonly string ATLAS_PATH = "Atlas/";
        /// <summary>
        /// サムネイルアトラスファイルパス
        /// </summary>
        public static readonly string THUMBNAIL_PATH = ATLAS_PATH + "ThumbnailAtlas";
        /// <summary>
        /// 汎用アトラスファイルパス
        /// </summary>
        public static readonly string COMMON_PATH = ATLAS_PATH + "commonAtlas";
        /// <summary>
        /// メインメニューアトラスファイルパス
        /// </summary>
        public static readonly string MAIN_MENU_PATH = ATLAS_PATH + "MainMenuAtlas";
        /// <summary>
        /// アイテムアイコンアトラスファイルパス
        /// </summary>
        public static readonly string ITEM_ICON_PATH = ATLAS_PATH + "ItemIconAtlas";
        /// <summary>
        /// アイテムアイコンフォントアトラスファイルパス
        /// </summary>
        public static readonly string ITEM_ICON_FONT_PATH = ATLAS_PATH + "ItemIconFontAtlas";
        /// <summary>
        /// ログインのアイテムアイコンアトラスファイルパス
        /// </summary>
        public static readonly string LOGIN_ITEM_ICON_PATH = ATLAS_PATH + "LoginItemIconAtlas";
        /// <summary>
        /// ガチャアトラスファイルパス
        /// </summary>
        public static readonly string GACHA_PATH = ATLAS_PATH + "GachaAtlas";

        /// <summary>
        /// クエストアトラスファイルパス
        /// </summary>
        public static readonly string QUEST_PATH = ATLAS_PATH + "questatlas";

        /// <summary>
        /// チュートリアルアトラスファイルパス
        /// </summary>
        public static readonly string TUTORIAL_PATH = ATLAS_PATH + "TutorialAtlas";
        /// <summary>
        /// チュートリアル対人戦アトラスファイルパス
        /// </summary>
        public static readonly string TUTORIAL_USER_BATTLE_PATH = ATLAS_PATH + "TutorialUserBattleAtlas";
        /// <summary>
        /// シナリオアトラスファイルパス
        /// </summary>
        public static readonly string SCENARIO_PATH = ATLAS_PATH + "Scenario/";
    }
}
