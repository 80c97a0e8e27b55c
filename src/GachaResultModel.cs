/*
 * Parses the cached lottery result response into ids and lists. DeSerialize creates each drawn
 * item through GachaResultItemModel.CreatInstance, which chooses the subclass from the entry's
 * type letter. It then reads the card and character master lists and the wallet balance after the
 * draw. A null input returns at once and leaves every field at its default, including null lists.
 */
using System.Collections.Generic;
using Torrenia.Fc;

public class GachaResultModel : Model
{

	public int _gachaGroupId { get; private set; }
	public int _gachaId { get; private set; }
	public int _beforeGachaPt { get; private set; }
	public int _afterGachaPt { get; private set; }
	public int _beforeWalletPt { get; private set; }
	public int _afterWalletPt { get; private set; }
	public int _unitCnt { get; private set; }
	public int _unitMax { get; private set; }
	public List<GachaResultItemModel> _getItemList;
	public int _openPanelId { get; private set; }
	public List<GachaResultUnitModel> _unitList { get; private set; }
	public List<CardMasterModel> _cardMasterList { get; private set; }
	public List<CharaMasterModel> _charaMaserList { get; private set; }

	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		if (jsonObj == null)
		{
			return;
		}

		// ユニットリスト
		_unitList = new List<GachaResultUnitModel>();

		// カードマスタ格納
		_cardMasterList = new List<CardMasterModel>();

		// キャラマスタ格納
		_charaMaserList = new List<CharaMasterModel>();

		_getItemList = new List<GachaResultItemModel>();

		_gachaGroupId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaResult.GACHA_GROUP_ID);
		_gachaId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.GachaResult.GACHA_ID);
		// The key is matched exactly as written. A value above 0 makes GachaResult route its
		// return button to the open panel scene.
		_openPanelId = JsonObject.GetIntegerForKey(jsonObj, "opne_panel_id");

		// An entry whose type is "E" becomes a GachaResultGurashuModel and every other entry a
		// GachaResultUnitModel. Both read the same result keys.
		foreach (Dictionary<string, object> unitInfo in JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.GachaResult.UNIT_LIST))
		{
			string itemType = JsonObject.GetStringForKey(unitInfo, "type");
			GachaResultItemModel result = GachaResultItemModel.CreatInstance(itemType);
			result.DeSerialize(unitInfo);
			_getItemList.Add(result);
		}
		// ガチャに含まれるカードマスタ
		List<object> cardMasterList = (List<object>)jsonObj[DefsJsonKey.GachaResult.CARD_MASTER];
		// Unlike the item list, this list is read with the dictionary indexer, so the key must be
		// present and every element must be a dictionary.
		foreach (object masterInfo in cardMasterList)
		{
			CardMasterModel cardInfo = new CardMasterModel();
			cardInfo.DeSerialize((Dictionary<string, object>)masterInfo);
			_cardMasterList.Add(cardInfo);
		}

		_charaMaserList = new List<CharaMasterModel>();
		// ガチャに含まれるキャラマスタ
		List<object> charaMasterList = (List<object>)jsonObj[DefsJsonKey.GachaResult.CHARA_MASTER];
		foreach (object masterInfo in charaMasterList)
		{
			CharaMasterModel charaInfo = new CharaMasterModel();
			charaInfo.DeSerialize((Dictionary<string, object>)masterInfo);
			_charaMaserList.Add(charaInfo);
		}

		// GachaResult copies this value into SceneManager._PaidItemsPoint so the balance shown
		// elsewhere reflects the draw.
		_afterWalletPt = JsonObject.GetIntegerForKey(jsonObj, "after_wallet");

	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}
}
