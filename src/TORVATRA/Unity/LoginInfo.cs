/*
 * Plain data holders for a signed-in player: an identity with an access token pair, and a security
 * token stamped with a time. Alongside them is a result shape holding a code and a nested st
 * string.
 */
namespace TORVATRA.Unity {
  public struct LoginInfo {
    public string userId        ;
    public string exploitId     ;
    public AccessToken accessToken   ;
    public SecurityToken securityToken ;

    public LoginInfo (string userId, string exploitId, AccessToken accessToken, SecurityToken securityToken)
    {
      this.userId = userId;
      this.exploitId = exploitId;
      this.accessToken = accessToken;
      this.securityToken = securityToken;
    }
  }

	public struct AccessToken {
		public string token;
		public string tokenSecret;

    public AccessToken (string token, string tokenSecret) {
      this.token = token;
      this.tokenSecret = tokenSecret;
    }
	}

	public class UserStResult
	{
    public string code;
		public Result result = new Result();

    public struct Result {
      public string st;
    }
	}

	public struct SecurityToken {
		public string token;
    public System.DateTime dateTime;

  
    public SecurityToken (string token, System.DateTime dateTime)
    {
      this.token = token;
      this.dateTime = dateTime;
    }

    /// <summary>
    /// Static, so one value is shared by every token; nothing in this struct compares it against
    /// dateTime.
    /// </summary>
    public static readonly double ValidDurationMinutes = 30;
	}
}
