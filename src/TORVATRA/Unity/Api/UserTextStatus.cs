namespace TORVATRA.Unity.Api
{
    /// <summary>
    /// ユーザーテキストステータス
    /// </summary>
    public enum UserTextStatus
    {
        /// <summary>
        /// 投稿を行い認証処理中
        /// </summary>
        Pending = 0,

        /// <summary>
        /// 認証完了 
        /// </summary>
        Completed = 1,

        /// <summary>
        /// 削除指定済み 
        /// </summary>
        Deleted = 2,

        /// <summary>
        /// 承認せず 
        /// </summary>
        Denied = 3,
    }
}
