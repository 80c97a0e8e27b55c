/*
 * Parses the normal login bonus from the nested login-bonus-info dictionary. It reads the dialogs
 * and the current index, works out the next index on a seven-day cycle, and loads title, period,
 * cycle flag and per-day details only when the index is positive. Serialize returns null.
 */
using System.Collections.Generic;

public class NormalLoginBonusInfo : Model
{
	public string _bonusTitle{ get; private set;}
	public string _periodText{ get; private set;}
	public int _bonusIndex{ get; private set;}
	public int _bonusNextIndex{ get; private set;}
	public bool _isNextPanel{ get; private set;}
	public int _bonusCycleCount{ get; private set;}
	public int _bonusCycleFlg{ get; private set;}
	public DialogList _dialogList{ get; private set;}
	public Dictionary<int, BonusDetail> _bonusDetailList{ get; private set;}

	public override void DeSerialize (System.Collections.Generic.Dictionary<string, object> item)
	{
		// When item is null or the key is missing, every field keeps its default, and that
		// includes a null dialog list and a null detail map.
		if (item != null && item.ContainsKey (DefsJsonKey.GetLoginBonusInfo.LOGIN_BONUS_INFO)) {
			var loginBonusInfo = JsonObject.GetJsonDicForKey (item, DefsJsonKey.GetLoginBonusInfo.LOGIN_BONUS_INFO);
			_dialogList = new DialogList ();
			_dialogList.DeSerialize (JsonObject.GetJsonDicForKey (loginBonusInfo, DefsJsonKey.GetLoginBonusInfo.DIALOG_LIST));
			_bonusDetailList = new Dictionary<int, BonusDetail> ();

			_bonusIndex = JsonObject.GetIntegerForKey (loginBonusInfo, DefsJsonKey.GetLoginBonusInfo.BONUS_INDEX);
			// Wraps after day 7: index 7 gives next index 1 with _isNextPanel true, index 3 gives
			// 4 with false, and index 0 gives 1 with false.
			if (_bonusIndex + 1 > 7) {
				_bonusNextIndex = 1;
				_isNextPanel = true;
			} else {
				_bonusNextIndex = _bonusIndex + 1;
				_isNextPanel = false;
			}

			// At index 0 or below the detail map stays empty and the strings stay null.
			if (_bonusIndex > 0) {
				_bonusTitle = JsonObject.GetStringForKey (loginBonusInfo, DefsJsonKey.GetLoginBonusInfo.BONUS_TITLE);
				_periodText = JsonObject.GetStringForKey (loginBonusInfo, DefsJsonKey.GetLoginBonusInfo.PERIOD_TEXT);
				_bonusCycleFlg = JsonObject.GetIntegerForKey (loginBonusInfo, DefsJsonKey.GetLoginBonusInfo.BONUS_CYCLE_FLG);
				// Keys arrive already as integers, so each day's detail is stored under its day
				// number.
				var tmpList = JsonObject.GetDicIntegerJsonDicForKey (loginBonusInfo, DefsJsonKey.GetLoginBonusInfo.BONUS_DETAIL_LIST);
				foreach (KeyValuePair<int, Dictionary<string, object>> keyValue in tmpList) {
					BonusDetail model = new BonusDetail ();
					model.DeSerialize (keyValue.Value);
					_bonusDetailList.Add (keyValue.Key, model);
				}
			}
		}
	}

	public override System.Collections.Generic.Dictionary<string, object> Serialize ()
	{
        return null;
	}
}
