/*
 * Reads the next stage id from a quest result response; a null item leaves it unchanged, and
 * Serialize returns null.
 */
using System;
using System.Collections.Generic;

public class QuestResultModel : Model
{
	public int _next_stage_id{get; private set;}

	public QuestResultModel () {}

	public override void DeSerialize(Dictionary<string, System.Object> item)
	{
		if(item != null) {
			this._next_stage_id = JsonObject.GetIntegerForKey(item , DefsJsonKey.ExeQuestResult.NEXT_STAGE_ID);
		}
	}

	public override Dictionary<string, System.Object> Serialize ()
	{
		return null;
	}
}
