/*
 * Holds up to two rewards granted at this login, the daily one and the total one, each parsed only
 * when its key is present. A missing key or a null object leaves that bonus null, and
 * LoginBonusAnim uses null to skip its popup key and its popup.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.LoginBonus
{
	public class DialogList : Model
	{
		private LoginBonus	_loginBonus;
		private LoginBonus	_totalLoginBonus;

		public LoginBonus _GetLoginBonus
		{
			get
			{
				// Returns the field as it is, null included.
				return this._loginBonus == null ? null : this._loginBonus;
			}
		}
		
		public LoginBonus _GetTotalLoginBonus
		{
			get
			{
				return this._totalLoginBonus == null ? null : this._totalLoginBonus;
			}
		}
		
		public override void DeSerialize(Dictionary<string, object> item)
		{
			if (item != null)
			{
				if (item.ContainsKey(DefsJsonKey.GetLoginBonusInfo.LOGIN_BONUS))
				{
					this._loginBonus = new LoginBonus();
					this._loginBonus.DeSerialize(JsonObject.GetJsonDicForKey(item , DefsJsonKey.GetLoginBonusInfo.LOGIN_BONUS));
				}
				
				if (item.ContainsKey(DefsJsonKey.GetLoginBonusInfo.TOTAL_LOGIN_BONUS))
				{
					this._totalLoginBonus = new LoginBonus();
					this._totalLoginBonus.DeSerialize(JsonObject.GetJsonDicForKey(item , DefsJsonKey.GetLoginBonusInfo.TOTAL_LOGIN_BONUS));
				}
			}
		}
		
		public override Dictionary<string, object> Serialize()
		{
			return null;
		}
	}
}
