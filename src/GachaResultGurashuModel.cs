/*
 * Result entry for a drawn costume, created when the entry's type is exactly "E". It parses the
 * same result keys as GachaResultUnitModel; only its JSON key overrides differ, pointing at the
 * equipment keys.
 */
using System.Collections.Generic;
using Torrenia.Fc;

public class GachaResultGurashuModel : GachaResultItemModel
{

	public GachaResultGurashuModel()
	{
	}

	public override string _JsonKey
	{
		get { return DefsJsonKey.Equipment.EQUIPMENT_ID; }
	}

	public override string _JsonListKey
	{
		get { return DefsJsonKey.Equipment.USER_EQUIPMENT_LIST; }
	}

	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		if (jsonObj != null)
		{
			// The costume's id arrives under the result's card id key, so _cardId holds an
			// equipment id here.
			_cardId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaResult.CARD_ID);
			_firstGet = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaResult.FIRST_GET);
			_type = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.GachaResult.GACHA_TYPE);
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
