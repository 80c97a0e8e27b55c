namespace DefsClient
{
    /// <summary>
    /// 加勢の状態（サーバーの"status"）
    /// </summary>
    public class CheerStatus
    {
        /// <summary>未読</summary>
        public const int UNREAD = 0;
        /// <summary>既読</summary>
        public const int READ = 1;
        /// <summary>クリア済み</summary>
        public const int CLEAR = 2;
    }
}
