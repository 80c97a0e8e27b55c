namespace DefsCache
{
    /// <summary>
    /// シーン遷移間で値を受け渡すためのキーを定義するクラス
    /// </summary>
    class Temporary
    {
        /// <summary>戦術MAPシーンのデータのキー</summary>
        public static readonly string TACTICAL = "TacticalSituation";
        /// <summary>取得するポイント計算用</summary>
        public static readonly string EMPTY_PT = "emptyPoint";
    }
}
