/*
 * Holds the present, raid and unread scenario counts. DeSerialize reads all three integers
 * directly from the given JSON object, and unlike the home models this class does not derive from
 * Model.
 */
using System.Collections.Generic;

public class NoticeListModel {
	public int _presentCount { get; private set; }
	public int _raidCount { get; private set; }
	public int _unreadScenarioCount { get; private set; }

	public void DeSerialize(Dictionary<string, object> jsonObj){
		this._presentCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.NoticeList.PRESENT_COUNT);
		this._raidCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.NoticeList.RAID_COUNT);
		this._unreadScenarioCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.NoticeList.UNREAD_SCENARIO_COUNT);
	}
}
