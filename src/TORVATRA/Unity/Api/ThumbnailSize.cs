/*
 * Lists thumbnail sizes 1 to 4; each Description attribute carries the lowercase text form of its
 * size.
 */
using System.ComponentModel;

namespace TORVATRA.Unity.Api
{
    /// <summary>
    /// サムネイル画サイズ
    /// </summary>
    public enum ThumbnailSize
    {
        [Description("small")]
        Small = 1,
        [Description("normal")]
        Normal = 2,
        [Description("large")]
        Large = 3,
        [Description("huge")]
        Huge = 4,
    }
}
