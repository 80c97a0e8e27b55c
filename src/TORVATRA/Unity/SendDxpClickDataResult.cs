/*
 * Holds the reply to the click-count call; DxpBanner only waits for a reply and does not read its
 * result or error fields.
 */
namespace TORVATRA.Unity
{
    internal struct SendDxpClickDataResult
    {
        public string result;

        public Error error;

        public class Error
        {
            /// <summary>
            /// DXPエラーコード
            /// </summary>
            public string error_code;

            /// <summary>
            /// エラーの詳細:多言語はSDK側で処理する事
            /// </summary>
            public string error_message;
        }
    }
}
