/*
 * Makes the bug report sheet use the current user's id as the uid, read from UserInfo.getUserId on
 * every access, and supplies no post URL.
 */
using Modules.Devkit.Diagnosis.SRDebugger;

namespace Dev.Client.Devkit.SRDebugger
{
    /// <summary>
    /// バグ報告のコントローラ
    /// </summary>
    public class SendReportController : SendReportSheetController
    {
        /// <summary>
        /// URLを取得する
        /// </summary>
        public override string PostReportURL
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// UID
        /// </summary>
        public override int Uid
        {
            get
            {
                return UserInfo.getUserId();
            }
        }
    }
}
