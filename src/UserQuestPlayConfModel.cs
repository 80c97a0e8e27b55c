/*
 * Holds one quest's play settings read from a nested dictionary: background image name, action
 * points and title. GetQuestPlayDataModel creates and fills it, and Serialize returns null.
 */
using System;
using System.Collections.Generic;

public class UserQuestPlayConfModel : Model
{
	public string _quest_bg_img{get; private set;}
	public int _action_pt{get; private set;}
	public string quest_title{get; private set;}
	
	public UserQuestPlayConfModel() {}
	
	public override void DeSerialize(Dictionary<string, System.Object> item)
	{
		if(item != null) {
			// A null item skips these reads, so a fresh instance keeps its default values.
			_quest_bg_img = JsonObject.GetStringForKey(item,DefsJsonKey.GetQuestPlayData.QUEST_BG_IMG);
			_action_pt	  = JsonObject.GetIntegerForKey(item,DefsJsonKey.GetQuestPlayData.ACTION_PT);
			quest_title	  = JsonObject.GetStringForKey(item,DefsJsonKey.GetQuestPlayData.QUEST_TITLE);
		}
	}
	
	public override Dictionary<string, System.Object> Serialize ()
	{
		return null;
	}
}
