using System;

namespace TORVATRA.Unity.Api
{
    /// <summary>
    /// use TORVATRA.Unity.RestApiHelper
    /// </summary>
    [Obsolete("use TORVATRA.Unity.RestApiHelper instead.")]
    public enum PaymentStatus
    {
        /// <summary>
        /// 決済待ち
        /// </summary>
        Published = 1,

        /// <summary>
        /// 完了
        /// </summary>
        Completed = 2,

        /// <summary>
        /// 取消し済み
        /// </summary>
        Canceled = 3,

        /// <summary>
        /// 決済待ち期限切れ
        /// </summary>
        Expired = 4,
    }
}
