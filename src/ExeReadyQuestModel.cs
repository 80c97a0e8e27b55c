/*
 * Reads a ready-quest response into a user quest id, a before-degree value and a background image
 * name. Serialize returns null, so data only flows from the dictionary into these read-only
 * properties.
 */
using System;
using System.Collections.Generic;

public class ExeReadyQuestModel : Model
{
	public int _user_quest_id{get; private set;}
	public int _before_degree{get; private set;}
	public string _quest_bg_img{get; private set;}

	public ExeReadyQuestModel() {}

	public override void DeSerialize(Dictionary<string, System.Object> item)
	{
		if(item != null) {
			this._user_quest_id = JsonObject.GetIntegerForKey(item, DefsJsonKey.ExeReadyQuest.USER_QUEST_ID);
			this._before_degree = JsonObject.GetIntegerForKey(item, DefsJsonKey.ExeReadyQuest.BEFORE_DEGREE);
			// The background image key is read one level down, inside the nested play-conf
			// dictionary, not from item itself.
			Dictionary<string,System.Object> userQuestPlayConf = JsonObject.GetJsonDicForKey(item, DefsJsonKey.ExeReadyQuest.USER_QUEST_PLAY_CONF);
			this._quest_bg_img = JsonObject.GetStringForKey(userQuestPlayConf, DefsJsonKey.ExeReadyQuest.QUEST_BG_IMG);
		}
	}

	public override Dictionary<string, System.Object> Serialize ()
	{
		return null;
	}
}
