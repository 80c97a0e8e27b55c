using UniRx;
using UnityEngine;

namespace TORVATRA.Unity
{
    /// <summary>
    /// [NOTE]
    /// file name is Auth**SmartPhone**, but api name is Auth**SmartPhone**LoginAuth
    /// </summary>
    public struct AuthLoginSmartPhoneResult
    {
        /// <summary>
        /// error is an int, while the config and user-check results carry a string code.
        /// </summary>
        public int error;
        public Data data;

        /// <summary>
        /// Field names must match the response JSON keys for the parser to fill them.
        /// </summary>
        public struct Data
        {
            /// <summary>
            /// All of these fields arrive as strings, including the flags and grade.
            /// </summary>
            public string memberId;         // DMM共通会員ID
            public string uniqueId;         // ゲーム毎ユニークID
            public string secureId;         // セキュアトークンの取得APIでつかうパラメータ。レベニュー計測に利用
            public string autoLoginToken;   // FW自動ログイン用パラメータ
            /// <summary>
            /// Kept as a string, so callers must parse it to use it as a flag.
            /// </summary>
            public string sendMailFlg;      // メールマガジン送信取得フラグ
            public string loginDevice;      // 最終ログインデバイス
            public string appToken;         // アプリケーショントークン
            public string url;              // お客様情報確認ページURL
            public string grade;            // ランク
        }
    }
}
