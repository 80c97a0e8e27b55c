/*
 * Holds the day's login bonus and the total login bonus, each optional and parsed from a JSON
 * dictionary. Each one is created only when its key is present, so a getter returns null when its
 * key was missing and callers must check for null. Serialize returns null.
 */
using System.Collections.Generic;

public class DialogList : Model {


	LoginBonus _loginBonus;
	LoginBonus _totalLoginBonus;

	public LoginBonus _GetLoginBonus
	{
		get { return _loginBonus == null ? null : _loginBonus; }
	}

	public LoginBonus _GetTotalLoginBonus
	{
		get { return _totalLoginBonus == null ? null : _totalLoginBonus; }
	}

	public override void DeSerialize (Dictionary<string, object> item)
	{
		// A null item leaves both bonuses as they were. That is null on a fresh instance.
		if (item != null) {
			if (item.ContainsKey(DefsJsonKey.GetLoginBonusInfo.LOGIN_BONUS)) {
				_loginBonus = new LoginBonus ();
				_loginBonus.DeSerialize (JsonObject.GetJsonDicForKey (item, DefsJsonKey.GetLoginBonusInfo.LOGIN_BONUS));
			}
			if (item.ContainsKey(DefsJsonKey.GetLoginBonusInfo.TOTAL_LOGIN_BONUS)) {
				_totalLoginBonus = new LoginBonus ();
				_totalLoginBonus.DeSerialize (JsonObject.GetJsonDicForKey (item, DefsJsonKey.GetLoginBonusInfo.TOTAL_LOGIN_BONUS));
			}
		}
	}

	public override System.Collections.Generic.Dictionary<string, object> Serialize ()
	{
        return null;
	}
}
