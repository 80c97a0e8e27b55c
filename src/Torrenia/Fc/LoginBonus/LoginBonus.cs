/*
 * One granted reward as shown in a popup: a title and a message, plus a BonusDetail read from the
 * same flat server object. Serialize writes these back in that flat layout so LoginBonusAnim can
 * hand them to LoginBonusPopupInfoModel.
 */
using System.Collections.Generic;

namespace Torrenia.Fc.LoginBonus
{
	public class LoginBonus : Model
	{
		/// <summary>
		/// Public and writable because LoginBonusAnim.initializePopup assigns it after parsing;
		/// openPopup later opens the popup registered under this number.
		/// </summary>
		public int _popupKey;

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
   		public BonusDetail _bonusDetail
		{
			get;
			private set;
		}
		
		public override void DeSerialize(Dictionary<string, object> item)
		{
			if (item != null)
			{
				this._title = JsonObject.GetStringForKey(item , DefsJsonKey.GetLoginBonusInfo.TITLE);
				this._message = JsonObject.GetStringForKey(item , DefsJsonKey.GetLoginBonusInfo.MESSAGE);
				this._bonusDetail = new BonusDetail();
				// The detail is read from the same object as the title and message, not from a
				// nested object.
				this._bonusDetail.DeSerialize(item);
			}
		}
		
		public override Dictionary<string, object> Serialize()
		{
			// Writes the detail's send type, id, element, rarity and count directly rather than
			// through BonusDetail.Serialize, which carries only send type, id and count; the
			// category keys are not written.
			var loginBonus = new Dictionary<string, object>()
			{
				{DefsJsonKey.GetLoginBonusInfo.TITLE                             , this._title},
				{DefsJsonKey.GetLoginBonusInfo.MESSAGE                           , this._message},
				{DefsJsonKey.GetLoginBonusInfo.SEND_TYPE                         , this._bonusDetail._sendType},
				{DefsJsonKey.GetLoginBonusInfo.SEND_ID                           , this._bonusDetail._sendId},
				{DefsJsonKey.Card.ELEMENT                                        , this._bonusDetail._element},
				{DefsJsonKey.Card.RARITY                                         , this._bonusDetail._rarity},
				{DefsJsonKey.GetLoginBonusInfo.NUM                               , this._bonusDetail._num}
			};
			return loginBonus;
		}
    }
}
