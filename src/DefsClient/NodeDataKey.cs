namespace DefsClient
{
    /// <summary>
    /// ノードのデータ（辞書）のキー
    /// </summary>
    public class NodeDataKey
    {
        /// <summary>ビューが呼ぶメソッド名のリスト</summary>
        public static readonly string ACTION = "action";
    }
}
