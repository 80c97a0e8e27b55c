using System.Collections.Generic;

/// <summary>
/// The parts of a card master row that the tutorial puts into its friendship-max entry for the
/// chosen leader.
/// </summary>
public class TutorialCardMasterModel : Model
{
	public int _card_id { get; private set; }
	public string _friendshipMaxSelif { get; private set; }
	public string _cardImgUrl { get; private set; }
	public string _voiceAssetUrl { get; private set; }

	/// <summary>
	/// A null item leaves every field at its default (0 or null).
	/// </summary>
	public override void DeSerialize(Dictionary<string, object> item)
	{
		if (null != item)
		{
			this._card_id = JsonObject.GetIntegerForKey (item, DefsJsonKey.Card.ID);
			this._friendshipMaxSelif = JsonObject.GetStringForKey (item, DefsJsonKey.Card.FRIENDSHIP_MAX_SELIF);
			this._cardImgUrl = JsonObject.GetStringForKey (item, DefsJsonKey.Card.CARD_ASSET_URL);
			this._voiceAssetUrl = JsonObject.GetStringForKey (item, DefsJsonKey.Card.VOICE_ASSET_URL);
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
