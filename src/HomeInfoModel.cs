/*
 * Builds read-only models from the home boot JSON. HomeBootInfoModel turns each entry of the chara
 * list into a HomeBootInfoCharaModel, builds a HomeBootInfoShopLinkModel from the same top-level
 * object, and reads the supporter info and news key strings and the selected character id. Every model fills itself in
 * DeSerialize, and every Serialize returns null, so data only flows from JSON into the models.
 */
using System.Collections.Generic;

public class HomeBootInfoModel : Model {
	public List<HomeBootInfoCharaModel> _homeCharaList { get; private set; }
	public HomeBootInfoShopLinkModel _homeShopLink;
	public string _supporterInfo { get; private set; }
	public string _newsopenkey { get; private set; }
	public int _selectedCharaId { get; private set; }

	public override void DeSerialize(Dictionary<string, object> jsonObj){
		// On null input every property keeps its default, including a null _homeCharaList.
		if(jsonObj != null){
			var homecharalist = JsonObject.GetListJsonDicForKey (jsonObj, DefsJsonKey.HomeBootInfo.HOME_CHARA_LIST);
			// The list is replaced on each call rather than appended to.
			this._homeCharaList = new List<HomeBootInfoCharaModel>();
			foreach(var tmp in homecharalist){
				var charaModel = new HomeBootInfoCharaModel(tmp);
				this._homeCharaList.Add( charaModel );
			}
			// The shop link keys are read from this same top-level object, not from a nested one.
			this._homeShopLink = new HomeBootInfoShopLinkModel(jsonObj);
			this._supporterInfo = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.HomeBootInfo.SUPPORTER_INFO);
			this._newsopenkey = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.HomeBootInfo.NEWS_OPEN_KEY);
			this._selectedCharaId = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.HomeBootInfo.SELECTED_CHARA_ID);
		}
	}

	public override Dictionary<string, object> Serialize(){
		return null;
	}
}

public class HomeBootInfoCharaModel : Model {
	public int _cardId { get; private set; }
	public int _rarity { get; private set; }
	public string _cardName { get; private set; }
	public string _serif1 { get; private set; }
	public string _serif2 { get; private set; }
	public string _serif3 { get; private set; }
	public string _cardAssetUrl { get; private set; }
	public string _cardBgAssetUrl { get; private set; }
	public string _voiceAssetUrl { get; private set; }
	public Dictionary<Defs.CardVoiceKey, string> _serifDic { get; private set; }

	public HomeBootInfoCharaModel(Dictionary<string, object> jsonObj){
		this.DeSerialize(jsonObj);
	}

	public override void DeSerialize(Dictionary<string, object> jsonObj){
		// On null input the ids stay 0 and the strings and _serifDic stay null.
		if(jsonObj != null){
			this._cardId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.HomeBootInfo.CARD_ID);
			this._rarity = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.HomeBootInfo.RARITY);
			this._cardName = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.HomeBootInfo.CARD_NAME);
			this._serif1 = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.HomeBootInfo.SERIF1);
			this._serif2 = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.HomeBootInfo.SERIF2);
			this._serif3 = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.HomeBootInfo.SERIF3);
			this._cardAssetUrl = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.HomeBootInfo.CARD_ASSET_URL);
			this._cardBgAssetUrl = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.HomeBootInfo.CARD_BG_ASSET_URL);
			this._voiceAssetUrl = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.HomeBootInfo.VOICE_ASSET_URL);
			// Maps the three voice keys to the same strings as _serif1 to _serif3. Because a fresh
			// dictionary is built on each call, Add never meets a duplicate key.
			var serifdic = new Dictionary<Defs.CardVoiceKey, string>();
			serifdic.Add(Defs.CardVoiceKey.serif1, this._serif1);
			serifdic.Add(Defs.CardVoiceKey.serif2, this._serif2);
			serifdic.Add(Defs.CardVoiceKey.serif3, this._serif3);
			this._serifDic = serifdic;
		}
	}

	public override Dictionary<string, object> Serialize(){
		return null;
	}

}

public class HomeBootInfoShopLinkModel : Model {
	public int _shopLinkCharacterId { get; private set; }
	public string _shopLinkCharacterTalk { get; private set; }

	public HomeBootInfoShopLinkModel(Dictionary<string, object> jsonObj){
		this.DeSerialize(jsonObj);
	}

	public override void DeSerialize(Dictionary<string, object> jsonObj){
		// On null input the id stays 0 and the talk stays null.
		if(jsonObj != null){
			this._shopLinkCharacterId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.HomeBootInfo.SHOP_LINK_CHARACTER_ID);
			this._shopLinkCharacterTalk = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.HomeBootInfo.SHOP_LINK_CHARACTER_TALK);
		}
	}

	public override Dictionary<string, object> Serialize(){
		return null;
	}
}
