namespace DefsClient
{
    /// <summary>
    /// Prefixes for item icon font sprites. Each ends in an underscore, and the caller adds a
    /// suffix to form the full name.
    /// </summary>
    public class ItemIconFontNames
    {
        /// <summary>
        /// スタミナアイテムのアイコン フォントスプライト名
        /// </summary>
        public static readonly string STAMINA_FONT_PATH = "Stamina_Font_";
        /// <summary>
        /// 対戦ポイントアイテムのアイコン フォントスプライト名
        /// </summary>
        public static readonly string BATTLE_FONT_PATH = ("BattlePoint_Font_");
        /// <summary>
        /// その他ポイントアイテムのアイコン フォントスプライト名
        /// </summary>
        public static readonly string OTHER_ITEM_FONT_PATH = ("OtherItems_Font_");
    }
}
