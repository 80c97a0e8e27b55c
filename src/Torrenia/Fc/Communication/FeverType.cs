/*
 * Orders fever states implicitly from None at 0: Default is 1, Start 2, Fever 3 and Finish 4.
 */
namespace Torrenia.Fc.Communication {
    /// <summary>
    /// 勘違いフィーバーの状態ステータス
    /// </summary>
    public enum FeverType
    {
        /// <summary>ステートなし</summary>
        None = 0, 
        /// <summary>ステートデフォルト</summary>
        Default,
        Start,
        Fever,
        /// <summary>ステート終了</summary>
        Finish,
    }
}
