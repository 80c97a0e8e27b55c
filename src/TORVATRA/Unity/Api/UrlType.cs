/*
 * Lists URL types starting from 0; each Description attribute holds the lowercase text form.
 */
using System.ComponentModel;

namespace TORVATRA.Unity.Api
{
    /// <summary>
    /// URLタイプ
    /// </summary>
    public enum UrlType
    {
        [Description("mobile")]
        Mobile = 0,

        [Description("touch")]
        Touch,
        
        [Description("canvas")]
        Canvas,
    }
}
