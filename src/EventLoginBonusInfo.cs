/*
 * Parses one event login bonus from a JSON dictionary. When the item is non-null, the dialog list
 * and the detail map are always created. Title, period, cycle flag, background path, navigation
 * messages, dialogs and details are read only when the bonus index is positive. Serialize returns
 * null.
 */
using System.Collections.Generic;

public class EventLoginBonusInfo : Model {

	public string _bonusTitle{ get; private set;}
	public string _periodText{ get; private set;}
	public int _bonusIndex{ get; private set;}
	public DialogList _dialogList{ get; private set;}
	public Dictionary<int, BonusDetail> _bonusDetailList{ get; private set;}
	public string _naviStartMessage{ get; private set;}
	public string _naviEndMessage { get; private set; }
	public string _bonusBgImagePath { get; private set; }
	public int _bonusCycleFlg { get; private set; }

	public override void DeSerialize (Dictionary<string, object> item)
	{
		if (item != null) {
			_dialogList = new DialogList ();
			_bonusDetailList = new Dictionary<int, BonusDetail> ();
			_bonusIndex = JsonObject.GetIntegerForKey (item, DefsJsonKey.GetLoginBonusInfo.BONUS_INDEX);
			// An index of 0 or below leaves the strings null, the dialog list empty and the detail
			// map empty. This still lets callers iterate over the map and null-check the dialogs.
			if (_bonusIndex > 0) {
				_bonusTitle = JsonObject.GetStringForKey (item, DefsJsonKey.GetLoginBonusInfo.BONUS_TITLE);
				_periodText = JsonObject.GetStringForKey (item, DefsJsonKey.GetLoginBonusInfo.PERIOD_TEXT);
				_bonusCycleFlg = JsonObject.GetIntegerForKey (item, DefsJsonKey.GetLoginBonusInfo.BONUS_CYCLE_FLG);
				_bonusBgImagePath = JsonObject.GetStringForKey (item, DefsJsonKey.GetLoginBonusInfo.BONUS_BG_IMG);
				_naviStartMessage = JsonObject.GetStringForKey (item, DefsJsonKey.GetLoginBonusInfo.NAVI_START_MESSAGE);
				_naviEndMessage = JsonObject.GetStringForKey (item, DefsJsonKey.GetLoginBonusInfo.NAVI_END_MESSAGE);
				_dialogList.DeSerialize (JsonObject.GetJsonDicForKey (item, DefsJsonKey.GetLoginBonusInfo.DIALOG_LIST));
				//BonusDetail
				Dictionary<string, object> dic = JsonObject.GetJsonDicForKey (item, DefsJsonKey.GetLoginBonusInfo.BONUS_DETAIL_LIST);
				// JSON keys are strings and are converted with int.Parse, so "3" becomes 3. A
				// non-numeric key throws FormatException. Two keys that parse to the same number,
				// such as "3" and "03", make Add throw. Each value must be a dictionary, or the
				// cast fails.
				foreach (KeyValuePair<string, object> keyValue in dic) {
					BonusDetail bonusDetail = new BonusDetail ();
					bonusDetail.DeSerialize ((Dictionary<string, object>)keyValue.Value);
					_bonusDetailList.Add (int.Parse (keyValue.Key), bonusDetail);
				}
			}
		}
	}

	public override System.Collections.Generic.Dictionary<string, object> Serialize ()
	{
        return null;
	}
		
}
