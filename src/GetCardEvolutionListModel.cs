/*
 * Parses the evolution list response into user card models, evolution master models keyed by card
 * id, and card master models. The constructor creates empty collections and DeSerialize appends to
 * them, so calling DeSerialize twice duplicates list entries, and a repeated card id makes
 * Dictionary.Add throw. Serialize returns null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 進化リスト取得Modelクラス
/// </summary>
public class GetCardEvolutionListModel : Model {

    public GetCardEvolutionListModel(){
        _userCardModelList = new List<UserCardModel>();
        _evolutionCardMasterModelByCardIdKey = new Dictionary<int, EvolutionCardMasterModel>();
        _cardMasterModelList = new List<CardMasterModel>();
    }

    #region Get Set

    /// <summary>
    /// ユーザーカードModel配列
    /// </summary>
    public List<UserCardModel> _userCardModelList { get; private set; }
    /// <summary>
    /// 進化マスターModel配列
    /// </summary>
    public Dictionary<int, EvolutionCardMasterModel> _evolutionCardMasterModelByCardIdKey { get; private set; }
    /// <summary>
    /// カードマスターModel配列
    /// </summary>
    public List<CardMasterModel> _cardMasterModelList { get; private set; }

    #endregion Get Set

    #region Override
    
    public override void DeSerialize(Dictionary<string, object> jsonObj){
        // With null input all three collections stay empty.
        if (jsonObj != null){
            // ユーザーカードModel配列
            List<Dictionary<string, object>> userCardModelJsonObj = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.Evolve.USER_CARD_LIST);
            foreach (Dictionary<string, object> json in userCardModelJsonObj) {
                UserCardModel model = new UserCardModel();
                model.DeSerialize(json);
                this._userCardModelList.Add(model);
            }

            // 進化マスターModel辞書
            Dictionary<string, object> evolutionCardMasterModelJsonObj = (Dictionary<string, object>)JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.Evolve.EVOLVE_CARD_MSTER);
            foreach (KeyValuePair<string,object> item in evolutionCardMasterModelJsonObj) {
                // The JSON object's keys are card ids as strings, e.g. "1024" becomes 1024;
                // int.Parse throws on a key that is not a number.
                int cardId = int.Parse(item.Key);
                // Each value must be a JSON object, otherwise the cast throws an
                // InvalidCastException.
                EvolutionCardMasterModel model = new EvolutionCardMasterModel((Dictionary<string, object>)item.Value);
                this._evolutionCardMasterModelByCardIdKey.Add(cardId, model);
            }

            // カードマスターModel配列
            List<Dictionary<string, object>> cardMasterModelJsonObj = JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.Evolve.CARD_MASTER);
            foreach (Dictionary<string, object> json in cardMasterModelJsonObj) {
                CardMasterModel model = new CardMasterModel();
                model.DeSerialize(json);
                this._cardMasterModelList.Add(model);
            }
        }
    }

    public override Dictionary<string, object> Serialize () {
        return null;
    }
    #endregion Override
}
