/*
 * Groups the consumer key, consumer secret and access token for OAuth.
 */
namespace TORVATRA.Unity
{
    public struct OAuthParams
    {
        public string consumerKey;
        public string consumerSecret;
        public AccessToken accessToken;
    }
}
