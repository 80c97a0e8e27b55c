/*
 * Holds a user check response: a code string, and a result with the user id, the OAuth token and
 * secret, and a string st.
 */
namespace TORVATRA.Unity
{
    public struct UserCheckResult
    {
        /// <summary>
        /// Response code.
        /// </summary>
        public string code;
        /// <summary>
        /// Response result.
        /// </summary>
        public Result result;

        public struct Result
        {
            public string user_id;
            public string oauth_token;
            public string oauth_token_secret;
            public string st;
        }
    }
}
