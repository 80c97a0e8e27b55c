/*
 * Builds the data for a card or equipment evolution screen from two JSON payloads. It finds the
 * user's card by id, the evolution master entry for that card, the master records of the current
 * card and the next one, and the user's evolution-category items. cardType switches every JSON key
 * and thumbnail type between the character and equipment variants. The constructor gives each
 * collection an empty default, so a view reading the model sees empty values where nothing
 * matched. DeSerialize appends to the lists, so each call adds to what earlier calls stored.
 */
using System;
using System.Collections.Generic;

public class CardEvolutionModel
{
    public CardEvolutionModel()
    {
        // If no entry matches later, these defaults stay in place; _evolveCardAssetUrl stays null
        // and _evolveCardId stays 0.
        _evolutionMaterialMaster = new Dictionary<string, object>();
        _evolutionMaterialList = new List<Dictionary<string, object>>();
        _cardMasterModel = new CardMasterModel();
        _userEvolutionItemList = new List<Dictionary<string, object>>();
        _userCardInfo = new Torrenia.Fc.Thumbnail.ThumbnailBaseInfo();
    }

    public Dictionary<string, object> _evolutionMaterialMaster { get; private set; }
    public List<Dictionary<string, object>> _evolutionMaterialList { get; private set; }
    public CardMasterModel _cardMasterModel { get; private set; }
    public string _evolveCardAssetUrl { get; private set; }
    public List<Dictionary<string, object>> _userEvolutionItemList { get; private set; }
    public Torrenia.Fc.Thumbnail.ThumbnailBaseInfo _userCardInfo { get; private set; }

    public int _evolveCardId { get; private set; }

    public Defs.CardType _cardType { get; private set; }

    /// <summary>カード選択用のデシリアライズ</summary>
    public void DeSerialize(int userCardId, Dictionary<string, object> cardJson, Dictionary<string, object> itemJson, Defs.CardType cardType = Defs.CardType.Character)
    {
        // CardEvolutionView.setLevelText reads this to decide whether the friendship check
        // applies.
        _cardType = cardType;

        // The list key and the id key are chosen together, so a character payload is never
        // searched with equipment keys.
        var usercardListDefsKey = cardType == Defs.CardType.Character ? DefsJsonKey.Evolve.USER_CARD_LIST : DefsJsonKey.Equipment.USER_EQUIPMENT_LIST;
        var jsonNameIdName = cardType == Defs.CardType.Character ? DefsJsonKey.UserCard.USER_CARD_ID : DefsJsonKey.Equipment.USER_EQUIPMENT_ID;
        List<Dictionary<string, object>> userCardList = JsonObject.GetListJsonDicForKey(cardJson, usercardListDefsKey);
        foreach (Dictionary<string, object> userCardJson in userCardList)
        {
            // Ids are compared as strings so the JSON value's type does not matter: a stored 1203
            // gives "1203", which equals userCardId 1203 as "1203". If nothing matches,
            // _userCardInfo keeps its empty default.
            string userCardIdStr = userCardJson[jsonNameIdName].ToString();
            if (userCardIdStr.Equals(userCardId.ToString()))
            {
                // The thumbnail type stored here is what CardEvolutionView.setCardThumbnail later
                // branches on.
                _userCardInfo.DeSerialize(cardType == Defs.CardType.Character ? Torrenia.Fc.Thumbnail.ThumbnailType.CardEvo : Torrenia.Fc.Thumbnail.ThumbnailType.Equipment, userCardJson);
                break;
            }
        }

        var masterCardDefsKey = cardType == Defs.CardType.Character ? DefsJsonKey.Evolve.EVOLVE_CARD_MSTER : DefsJsonKey.Equipment.EVOLVE_EQUIPMENT_MSTER;
        var cardStatusId = cardType == Defs.CardType.Character ? Torrenia.Fc.Card.CardInfo.CardStatusId.EvolveCardMaster : Torrenia.Fc.Card.CardInfo.CardStatusId.EvolveEquipmentMaster;
        // The master dictionary is keyed by evolution master id as a string; a non-numeric key
        // makes int.Parse throw.
        Dictionary<string, object> cardEvolutionMasterJson = JsonObject.GetJsonDicForKey(cardJson, masterCardDefsKey);

        foreach (KeyValuePair<string, object> eachEvolutionMasterJson in cardEvolutionMasterJson)
        {
            int evolutionMasterId = int.Parse(eachEvolutionMasterJson.Key);

            // The id to match comes from the user card found above, so that lookup must run before
            // this loop.
            if (evolutionMasterId == _userCardInfo._Card.getId(cardStatusId))
            {
                // 進化マテリアルマスタ
                _evolutionMaterialMaster = (Dictionary<string, object>)eachEvolutionMasterJson.Value;
                break;
            }
        }

        // The next form is identified as the record whose id is exactly one higher: current CardId
        // 1203 makes record 1204 the evolve target. The loop has no break, so if several records
        // match, the last one wins.
        if (cardType == Defs.CardType.Character)
        {
            List<Dictionary<string, object>> cardList = JsonObject.GetListJsonDicForKey(cardJson, DefsJsonKey.Card.MASTER);

            foreach (Dictionary<string, object> listCardJson in cardList)
            {
                int cardId = int.Parse(listCardJson[DefsJsonKey.Card.ID].ToString());
                if (cardId == _userCardInfo._Card.getId(Torrenia.Fc.Card.CardInfo.CardStatusId.CardId))
                {
                    // 現在のカード
                    _cardMasterModel.DeSerialize(listCardJson);
                }
                else if (cardId - 1 == _userCardInfo._Card.getId(Torrenia.Fc.Card.CardInfo.CardStatusId.CardId))
                {
                    // 進化後のカード
                    _evolveCardId = cardId;
                    _evolveCardAssetUrl = JsonObject.GetStringForKey(listCardJson, DefsJsonKey.Card.CARD_ASSET_URL);
                }
            }
        }
        else
        {
            // Same scan as the character branch, using the equipment keys and EquipmentId.
            List<Dictionary<string, object>> equiplist = JsonObject.GetListJsonDicForKey(cardJson, DefsJsonKey.Equipment.MASTER);
            foreach (Dictionary<string, object> listEquipJson in equiplist)
            {
                int equipId = int.Parse(listEquipJson[DefsJsonKey.Equipment.EQUIPMENT_ID].ToString());
                if (equipId == _userCardInfo._Card.getId(Torrenia.Fc.Card.CardInfo.CardStatusId.EquipmentId))
                {
                    // 現在のカード
                    _cardMasterModel.DeSerialize(listEquipJson);
                }
                else if (equipId - 1 == _userCardInfo._Card.getId(Torrenia.Fc.Card.CardInfo.CardStatusId.EquipmentId))
                {
                    // 進化後のカード
                    _evolveCardId = equipId;
                    _evolveCardAssetUrl = JsonObject.GetStringForKey(listEquipJson, DefsJsonKey.Equipment.ASSET_URL);
                }
            }
        }

        // Materials come from the master entry chosen above; when none matched, this reads from
        // the empty constructor default.
        List<Dictionary<string, object>> evolutionMaterialList = JsonObject.GetListJsonDicForKey(_evolutionMaterialMaster, DefsJsonKey.Evolve.EVOLVE_MATERIAL_LIST);
        foreach (Dictionary<string, object> materialJson in evolutionMaterialList)
        {
            _evolutionMaterialList.Add(materialJson);
        }

        // The user's items sit two levels deep, itemJson[ITEM_LIST_KEY][CATEGORY_EVO].
        // CardEvolutionView matches them to materials by item id.
        Dictionary<string, object> itemList = JsonObject.GetJsonDicForKey(itemJson, DefsJsonKey.ItemUserList.ITEM_LIST_KEY);
        List<Dictionary<string, object>> itemListEvo = JsonObject.GetListJsonDicForKey(itemList, DefsJsonKey.ItemUserList.CATEGORY_EVO);
        foreach (Dictionary<string, object> item in itemListEvo)
        {
            _userEvolutionItemList.Add(item);
        }
    }
}
