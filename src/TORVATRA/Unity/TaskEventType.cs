/*
 * Declares obsolete task event codes, task source classes and a handler delegate. Event codes run
 * from 0x101 to 0x105; dialog classes run from 0x0101 to 0x0107, with screens split off at 0x0110.
 */
using System;

namespace TORVATRA.Unity
{
    [Obsolete("use TORVATRA.Unity.SdkPlugin instead.")]
    public enum TaskEventType
    {
        Open = 0x101,
        Close = 0x102,
        Cancel = 0x103,
        Error = 0x104,
        Destroy = 0x105
    }

    [Obsolete("use TORVATRA.Unity.SdkPlugin instead.")]
    public enum TaskEventClassType
    {
        ProfileDialog = 0x0101,
        InviteDialog = 0x0102,
        PaymentDialog = 0x0103,
        SettingDialog = 0x0104,
        SupportDialog = 0x0105,
        InquiryDialog = 0x0106,
        PointDialog = 0x0107,

        Splash = 0x0110,
        MainMenu = 0x0111,
    }

    [Obsolete("use TORVATRA.Unity.SdkPlugin instead.")]
    public delegate void TaskEventHandler(object sender, TaskEventArgs e);
}
