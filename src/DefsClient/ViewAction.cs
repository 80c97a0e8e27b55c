namespace DefsClient
{
    /// <summary>
    /// ノードの"action"に入れる、ビューが呼ぶメソッド名
    /// </summary>
    public class ViewAction
    {
        /// <summary>次の画面へ</summary>
        public static readonly string CHANGE_NEXT_SCENE = "changeNextScene";
        /// <summary>対戦相手の選択</summary>
        public static readonly string SELECT_OPPONENT = "selectOpponent";
    }
}
