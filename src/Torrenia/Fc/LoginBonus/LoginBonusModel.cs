/*
 * Root model of the login bonus response: one regular bonus and a list of event bonuses.
 * DeSerialize replaces both on every call. The list keeps the server's order, and LoginBonusAnim
 * uses that order for popup keys and for the order in which events play.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace Torrenia.Fc.LoginBonus
{
    public class LoginBonusModel : Model
    {
		public NormalLoginBonusInfo _normalInfo
		{
			get;
			private set;
		}
   		public List<EventLoginBonusInfo> _eventInfo
		{
			get;
			private set;
		}
   		//ログイン情報を1個ずつ分解して作成していく
		public override void DeSerialize( Dictionary<string, object> item )
		{
			this._normalInfo = new NormalLoginBonusInfo();
			this._eventInfo = new List<EventLoginBonusInfo>();
 
			var normalJson = JsonObject.GetJsonDicForKey(item , DefsJsonKey.GetLoginBonusInfo.LOGIN_BONUS_INFO);
			this._normalInfo.DeSerialize(normalJson);

			var eventJson = JsonObject.GetListJsonDicForKey(item , DefsJsonKey.GetLoginBonusInfo.EVENT_BONUS_LIST);
			// An empty list leaves _eventInfo empty, which makes the screen hide the event panel.
			foreach (var eventInfo in eventJson)
			{
				var info = new EventLoginBonusInfo();
				info.DeSerialize(eventInfo);
				this._eventInfo.Add(info);
			}
     	}
   		public override Dictionary<string, object> Serialize()
   	 	{
			return null;
   	 	}
    }
}
