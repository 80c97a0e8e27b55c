/*
 * Popup-side copy of a LoginBonus, rebuilt from the flat dictionary that LoginBonus.Serialize
 * produces. The title, message and reward detail all come from that one object.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.LoginBonus
{
	public class LoginBonusPopupInfoModel : Model
	{
		public string _title
		{
			get;
			private set;
		}
   		public string _message
		{
			get;
			private set;
		}
   		public BonusDetail _detail
		{
			get;
			private set;
		}
		
		public override void DeSerialize(Dictionary<string, object> item)
		{
			this._title = JsonObject.GetStringForKey(item , DefsJsonKey.GetLoginBonusInfo.TITLE);
			this._message = JsonObject.GetStringForKey(item , DefsJsonKey.GetLoginBonusInfo.MESSAGE);
			this._detail = new BonusDetail();
			this._detail.DeSerialize(item);
		}
		
		public override Dictionary<string, object> Serialize()
		{
			return null;
		}
	}
}
