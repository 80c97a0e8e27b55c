using System;

namespace TORVATRA.Unity
{
    /// <summary>
    /// DMMプバイダの用意するWebview上のページ種別
    /// Dxpプラグインを参照して値を定義
    /// </summary>
    [Obsolete("use TORVATRA.Unity.SdkPlugin instead.")]
    internal enum WebViewPage : int
    {
        /// <summary>
        /// Numbering 1-7 matches WebViewPageKind, so a cast maps one onto the other.
        /// </summary>
        Profile = 0x0001,   // プロフィールページ
        Support = 0x0002,   // サポート
        Inquiry = 0x0003,   // お問い合わせフォーム
        Setting = 0x0004,   // TORVATRA Gamesアプリ設定
        Invite = 0x0005,   // 招待ページ
        Payment = 0x0006,   // 決済
        Point = 0x0007,   // TORVATRA Pointページ
    }

    /// <summary>
    /// Differs from WebViewPage only in the name Settings versus Setting.
    /// </summary>
    internal enum WebViewPageKind
    {
        Profile = 0x0001,   // プロフィールページ
        Support = 0x0002,   // サポート
        Inquiry = 0x0003,   // お問い合わせフォーム
        /// <summary>
        /// Settings here is Setting in WebViewPage.
        /// </summary>
        Settings = 0x0004,   // TORVATRA Gamesアプリ設定
        Invite = 0x0005,   // 招待ページ
        Payment = 0x0006,   // 決済
        Point = 0x0007,   // TORVATRA Pointページ
    }
}
