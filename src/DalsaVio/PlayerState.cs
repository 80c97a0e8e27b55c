namespace DalsaVio {
	//==============================================================================
	/** プレイヤーの状態
	 */
    internal enum PlayerState
    {
        /// <summary>
        /// Implicit values follow None in declaration order.
        /// </summary>
        None = 0,   //なし
        CountDown,  //スタートカウントダウン
        Start,  //スタート
        Race,   //レース中
        ReturnBasePosition, //基準位置に戻る
        /// <summary>
        /// Action is 5; inserting a member renumbers those after it.
        /// </summary>
        Action, //アクション中
    }
}
