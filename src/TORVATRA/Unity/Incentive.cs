/*
 * Holds two strings for an incentive: a user id and a from-app id.
 */
namespace TORVATRA.Unity
{
    public struct Incentive
    {
        public string UserId;
        public string FromAppId;
    }
}
