/*
 * Reads a limit-break API response. It takes the card id from the user card detail, looks up the
 * card master and then the character master, stores their ids, and caches the full-body and SD
 * character asset URLs in AssetBundleCache. Serialize returns null.
 */
using System.Collections.Generic;

public class ExeUserCardlimitBreak: Model {

	public int _characterNo { get; private set; }
	public int _cardNo { get ; private set; }

	public override void DeSerialize(Dictionary<string,object> item)
	{
		// A null item or a missing detail key leaves both ids at 0 and caches nothing.
		if (item != null) {
			if (item.ContainsKey (DefsJsonKey.CardLimitBreakAnim.USERCARD_DETAIL)) {
				Dictionary<string,object> cardDetail = JsonObject.GetJsonDicForKey(item,DefsJsonKey.CardLimitBreakAnim.USERCARD_DETAIL);
				_cardNo = JsonObject.GetIntegerForKey(cardDetail, DefsJsonKey.CardLimitBreakAnim.CARD_ID);
				var cardData = Torrenia.Fc.Master.CardMaster.GetMasterByCardId(_cardNo);
				AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.FullBody, cardData.CardFullBodyAssetUrl);
				// The character id comes from the card master entry, so the character lookup has
				// to come after the card lookup.
				_characterNo = cardData.CharacterId;
				var characterData = Torrenia.Fc.Master.CharacterMaster.GetMasterByCharacterId(_characterNo);
				AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.SdCharacter, characterData.SdCharaAssetUrl);
			}
		}

	}
	
	public override Dictionary<string,object>Serialize()
	{
		return null;
	}

}
