/*
 * Combines an evolution master record, the base user card chosen on the evolution stand and the
 * item thumbnail models into one node for the composition screen. The constructor only stores
 * these three references. DeSerialize copies ids and the limit break count from them and reads the
 * click action lists from the JSON it is given, so it must run before those properties are read.
 * _isActive is recomputed from the thumbnails and the base card each time it is read.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 進化結果Model
/// std:01-09-002_GNコンポ画面
/// </summary>
public class EvolutionNodeModel : Model {

    public static readonly string JSONOBJ_ITEM_THUMBNAIL_MODEL_KEY = "ItemThumbnailModel";

    /// <summary>
    /// 進化マスターModel
    /// </summary>
    private EvolutionCardMasterModel _evolutionCardMasterModel;

    #region Get Set

    public int _evolutionId { get; private set; }
    public int _evolutionCardId { get; private set; }
    public int _baseUserCardId { get; private set; }
    /// <summary>
    /// Copied from the base card's limit break count in DeSerialize; _isActive compares it with the
    /// game's maximum.
    /// </summary>
    public int _baseUserCardLimitBreack { get; private set; }
    public int _baseCardId { get; private set; }

    /// <summary>
    /// (進化台座で選択された)ベースカードModel
    /// </summary>
    public UserCardModel _baseUserCardModel { get; private set; }

    /// <summary>
    /// サムネイルModel配列
    /// </summary>
    public List<CreateItemThumbnailModel> _itemThumbnailModels { get; private set; }

    /// <summary>
    /// trueの場合、押下時処理実行可能
    /// </summary>
    /// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
    public bool _isActive {
        // Returns false only when there is at least one item, the limit break count and friendship
        // points are at or above their maximums, and no item is short; every other case returns
        // true. E.g. two items with one marked not enough gives true, and an empty item list gives
        // true.
        get {
            bool flg = false;
            // アイテム数が足りていればメッセージ出力 && カード限界突破最大チェック && 絆レベルチェック
            if (0 < _itemThumbnailModels.Count &&
                Defs.CARD_LIMITBREAK_MAX_COUNT <= _baseUserCardLimitBreack &&
                Defs.COMPO_EVOLUTION_USER_CARD_MAX_FRIEND_SHIP <= _baseUserCardModel._friendshipPt) {
                foreach (CreateItemThumbnailModel model in _itemThumbnailModels) {
                    if (model._isNotEnough) {
                        flg = true;
                        break;
                    }
                }
            }
            else {
                flg = true;
            }

            return flg;
        }
    }

    public List<string> _actionClickNameList { get; private set; }
    public List<string> _actionProtectionClickNameList { get; private set; }
    #endregion Get Set

    public EvolutionNodeModel(EvolutionCardMasterModel model, UserCardModel ucModel, List<CreateItemThumbnailModel> itemModels) {
        this._evolutionCardMasterModel = model;
        this._baseUserCardModel = ucModel;
        this._itemThumbnailModels = itemModels;
    }

    #region Override

    public override void DeSerialize(Dictionary<string, object> jsonObj){
        // With null input the ids stay 0 and both action lists stay null.
        if (jsonObj != null) {
            // The master and user card references from the constructor must be non-null here.
            _evolutionId = _evolutionCardMasterModel._evolutionId;
            _evolutionCardId = _evolutionCardMasterModel._evolutionCardId;
            _baseUserCardLimitBreack = _baseUserCardModel._limitBreakCnt;
            _baseUserCardId = _baseUserCardModel._user_card_id;
            _baseCardId = _baseUserCardModel._card_id;
            setActionList(jsonObj);
        }
    }

    public override Dictionary<string, object> Serialize () {
        return null;
    }
    #endregion Override

    private void setActionList(Dictionary<string, object> jsonObj) {
        // Both lists are created before the key checks, so a missing key leaves an empty list
        // rather than null.
        _actionClickNameList = new List<string>();
        _actionProtectionClickNameList = new List<string>();

        if (jsonObj.ContainsKey(DefsJsonKey.Button.Action.CLICK_ACTION)) {
            // The value must be a List<string>: the as cast yields null for any other type, and
            // the foreach then throws a NullReferenceException.
            List<string> actions = jsonObj[DefsJsonKey.Button.Action.CLICK_ACTION] as List<string>;
            foreach (string action in actions) {
                _actionClickNameList.Add(action);
            }
        }
        
        if (jsonObj.ContainsKey(DefsJsonKey.Button.Action.PROTECTION_CLICK_ACTION)) {
            List<string> actions = jsonObj[DefsJsonKey.Button.Action.PROTECTION_CLICK_ACTION] as List<string>;
            foreach (string action in actions) {
                _actionProtectionClickNameList.Add(action);
            }
        }
    }
}
