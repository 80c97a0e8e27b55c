/*
 * Picks the OAuth flow, starting from 0: none, two-legged or three-legged.
 */
namespace TORVATRA.Unity
{
    public enum OAuthKind
    {
        // OAuthを使用しない
        None,

        // 2-leggedフローで開始
        TwoLegged,

        // 3-leggedフローで開始
        ThreeLegged,
    }
}
