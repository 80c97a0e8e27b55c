using System.Collections.Generic;

/// <summary>
/// デッキの1枠. An empty slot has a user card id of 0.
/// </summary>
public class DeckParam : Model
{
	public int _userCardId { get; private set; }

	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		if (jsonObj != null)
		{
			_userCardId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.USER_CARD_ID);
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return new Dictionary<string, object>() { { DefsJsonKey.Card.USER_CARD_ID, _userCardId } };
	}
}
