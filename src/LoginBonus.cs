/*
 * Holds one login bonus popup entry: a title and message, plus a BonusDetail parsed from the same
 * dictionary. Serialize flattens the title, the message and the detail's send type, id and count
 * into one dictionary. LoginBonusAnim feeds that dictionary into the popup model.
 */
using System.Collections.Generic;

public class LoginBonus : Model {

	public string _title { get; private set; }
	public string _message{ get; private set;}
	public BonusDetail _bonusDetail{ get; private set;}
	/// <summary>
	/// Not read from JSON, so it stays 0 until LoginBonusAnim assigns it.
	/// </summary>
	public int _popupKey;

	public override void DeSerialize (Dictionary<string, object> item)
	{
		if (item != null) {
			_title = JsonObject.GetStringForKey (item, DefsJsonKey.GetLoginBonusInfo.TITLE);
			_message = JsonObject.GetStringForKey (item, DefsJsonKey.GetLoginBonusInfo.MESSAGE);
			_bonusDetail = new BonusDetail ();
			_bonusDetail.DeSerialize (item);
		}
	}

	public override System.Collections.Generic.Dictionary<string, object> Serialize ()
	{
		// Needs a prior DeSerialize with a non-null item, because it reads _bonusDetail.
		return new Dictionary<string, object> () {
			{ DefsJsonKey.GetLoginBonusInfo.TITLE, _title },
			{ DefsJsonKey.GetLoginBonusInfo.MESSAGE, _message },
			{ DefsJsonKey.GetLoginBonusInfo.SEND_TYPE, _bonusDetail._sendType },
			{ DefsJsonKey.GetLoginBonusInfo.SEND_ID, _bonusDetail._sendId },
			{ DefsJsonKey.GetLoginBonusInfo.NUM, _bonusDetail._num },
		};
	}
}
