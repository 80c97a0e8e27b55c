/*
 * Result entry for any drawn item that is not a costume, created by
 * GachaResultItemModel.CreatInstance. Its JSON key overrides point at the user card id and user
 * card list keys.
 */
using System.Collections.Generic;
using Torrenia.Fc;

public class GachaResultUnitModel : GachaResultItemModel
{
	public GachaResultUnitModel()
	{
	}

	public override string _JsonKey
	{
		get { return DefsJsonKey.Thumbnail.CARD_ID; }
	}

	public override string _JsonListKey
	{
		get { return DefsJsonKey.Thumbnail.USER_CARD_LIST; }
	}

	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		if (jsonObj != null)
		{
			// Copies the id, first-get flag and type letter; a null entry leaves all three at
			// their defaults.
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
