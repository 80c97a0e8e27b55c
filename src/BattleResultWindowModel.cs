/*
 * Holds the view type and raw JSON for a battle result. DeSerialize stores the whole response and
 * extracts the per-type info dictionary that BattleResultWindow passes to its result models.
 */
using System.Collections.Generic;

public class BattleResultWindowModel
{
	public BattleResultWindowModel(BattleResultWindow.ResultViewType viewType)
	{
		this._viewType = viewType;
	}

	public BattleResultWindow.ResultViewType _viewType { get; private set; }
	
	public Dictionary<string, object> _jsonData { get; private set; }

	public Dictionary<string, object> _infoJsonData { get; private set; }

	public void DeSerialize(Dictionary<string, object> jsonObj)
	{
		this._jsonData = jsonObj;
		// The key depends on the view type: "user_battle_info", "raid_battle_info" or
		// "boss_battle_info". _infoJsonData is left unset for any other value.
		switch (this._viewType)
		{
			case BattleResultWindow.ResultViewType.USERBATTLE:
				this._infoJsonData = JsonObject.GetJsonDicForKey(jsonObj, "user_battle_info");
				break;
			case BattleResultWindow.ResultViewType.RAID:
				this._infoJsonData = JsonObject.GetJsonDicForKey(jsonObj, "raid_battle_info");
				break;
			case BattleResultWindow.ResultViewType.AREABOSS:
				this._infoJsonData = JsonObject.GetJsonDicForKey(jsonObj, "boss_battle_info");
				break;
			default:
				break;
		}
	}
}
