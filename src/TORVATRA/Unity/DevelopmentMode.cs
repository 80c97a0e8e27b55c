using System;

namespace TORVATRA.Unity
{
    /// <summary>
    /// 動作モード
    /// </summary>
    [Obsolete("use TORVATRA.Unity.SdkPlugin instead.")]
    public enum DevelopmentMode
    {
        // Unity上でのみ使用可能。UnityAndroidでは自動ログインをしない
        Sandbox = 1,

        // リリースモード
        Release = 2,

        // ゲスト用。 サンドボックスで動作可能
        GuestSandbox = 3,

        // ゲスト用。 リリースモードで動作可能
        GuestRelease = 4,
    }

}
