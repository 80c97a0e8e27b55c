/*
 * Runs the item-use flow for a list of the user's items. init indexes the held items by id and
 * builds a confirmation popup and a result popup. The list's buttons then call in with the pressed
 * button view, which becomes the current selection. Confirming shows a node with item counts and
 * point values before and after use. OK sends the use request, and a successful reply refreshes
 * user information, opens the result popup and passes the result to the callback given to init.
 * Limit-break items skip the popups and open the card composition scene instead.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class ItemUseManager : MonoBehaviour
{
    /// <summary>中ポップアップ</summary>
    [SerializeField]
    PopupManager _objPopup;

    /// <summary>小ポップアップ</summary>
    [SerializeField]
    PopupManager _objPopupSmall;

    /// <summary>育成度アップポップアップ</summary>
    [SerializeField]
    PopupManager _objPopupDearDegreeUp;

    /// <summary>育成度強化のビュー</summary>
    [SerializeField]
    PopupAnimetion _objDearDegreeView;

    /// <summary>選択中アイテムのユーザーアイテム詳細</summary>
    public ItemUserListDetailModel _itemUserListDetailModel
    {
        // Looks up the held-item detail for the current selection. With nothing selected the id is
        // 0, and an id missing from the index gives null.
        get
        {
            return _itemUserListDetailModelByItemIdKey.ContainsKey(_selectItemId) ? _itemUserListDetailModelByItemIdKey[_selectItemId] : null;
        }
    }

    /// <summary>アイテム使用ビューの設定を行う</summary>
    public ItemPopUp _itemPopup
    {
        get;
        set;
    }

    /// <summary>選択済みアイコンキャッシュ</summary>
    ItemExecutionButtonView _selectItemExecutionButtonView;

    /// <summary>親クラスに返すコールバック</summary>
    UnityAction<ApiResult> _resultCallback;

    /// <summary>ユーザーアイテムMapKey:アイテムID,Value:ユーザーアイテム詳細</summary>
    Dictionary<int, ItemUserListDetailModel> _itemUserListDetailModelByItemIdKey = new Dictionary<int, ItemUserListDetailModel>();

    readonly string _spanArrowString = " → ";
    /// <summary>
    /// Appended after the player point name in the confirmation's item-name field.
    /// </summary>
    readonly string _spanNumString = " :";
    readonly char _padding = '\u3000';
    readonly char _halfpadding = ' ';

    /// <summary>選択したアイテムid</summary>
    public int _selectItemId { get { return _selectItemExecutionButtonView != null ? _selectItemExecutionButtonView._model._itemId : 0; } }

    /// <summary>
    /// Needs to run before the click handlers, since the index and both popups they use are built
    /// here. beforPopUp, if given, is reopened when the confirmation is cancelled.
    /// </summary>
    public void init(ItemUserListModel itemUserListModel, UnityAction<ApiResult> callback, PopupManager beforPopUp = null)
    {
        setUserListDetailModel(itemUserListModel);
        initMiddle(beforPopUp);
        initSmall();
        _resultCallback = callback;
    }

    /// <summary>ユーザー詳細情報を設定する</summary>
    void setUserListDetailModel(ItemUserListModel itemUserListModel)
    {
        // A null model keeps the previous index, which starts out empty.
        if (itemUserListModel != null)
        {
            // Adds the recovery entries to a copy of _evoList, so the model's own evo list stays as
            // it was. ToDictionary throws if an item id appears twice across both lists.
            List<ItemUserListDetailModel> _listDetailModelList = new List<ItemUserListDetailModel>(itemUserListModel._evoList);
            _listDetailModelList.AddRange(itemUserListModel._recovList);
            _itemUserListDetailModelByItemIdKey = _listDetailModelList.ToDictionary(m => m._itemId);
        }
    }

    /// <summary>中ポップアップの設定を行う</summary>
    void initMiddle(PopupManager beforPopUp)
    {
        _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_MIDDLE);

        // ボタン設定用
        List<PopupButtonModel> _buttonList = new List<PopupButtonModel>()
        {
            // 左ボタンをキャンセルボタンとして生成
            new PopupButtonModel(
                DefsStr.PopupButtonText.CANCEL,
                DefsClient.CommonSpriteNames.BTN_OFF,
                () =>
                {
                    // Without a previous popup the transition runs an empty action, so only the
                    // confirmation closes. Otherwise the previous popup's open animation runs
                    // after it.
                    if(beforPopUp == null)
                    {
                        _objPopup.transitionPopUp(() => {});
                    }
                    else
                    {
                        _objPopup.transitionPopUp(beforPopUp.openAnimetion);
                    }
                }),
            new PopupButtonModel(
                DefsStr.PopupButtonText.OK,
                DefsClient.CommonSpriteNames.BTN_ON,
                clickExecutionItemApi)
        };
        // Registers the title and the Cancel/OK buttons under the confirmation key, which
        // clickItemExecutionConfirmationButton opens later.
        _objPopup.setPopupButtonData(
            PopupManager.PopupKey.ItemExecutionConfirmation,
            DefsStr.ConceptName.ITEM + "使用確認",
            _buttonList);
    }

    /// <summary>小ポップアップの初期化を行う</summary>
    void initSmall()
    {
        // The small popup shows the use result under the ItemExecutionResult key and has a single
        // close button.
        _objPopupSmall.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);
        // ボタン設定用
        List<PopupButtonModel> _buttonList = new List<PopupButtonModel>()
        {
            // 閉じるボタンを生成
            new PopupButtonModel(
                DefsStr.PopupButtonText.CLOSE,
                DefsClient.CommonSpriteNames.BTN_OFF,
                () =>
                {
                    _objPopupSmall.closeAnimetion();
                    // When an item view has been set, it is told the result popup ended with the
                    // Execution state.
                    if(_itemPopup == null)
                    {
                        _objPopupSmall.closeAnimetion();
                    }
                    else
                    {
                        _itemPopup.closePopup(_objPopupSmall, ItemPopUp.EndState.Execution);
                    }
                }),
        };
        _objPopupSmall.setPopupButtonData(
            PopupManager.PopupKey.ItemExecutionResult,
            DefsStr.ConceptName.ITEM + "使用結果",
            _buttonList);
    }

    /// <summary>アイテム使用ボタンを押した時の処理</summary>
    public void clickOpenUseDearItemPopupButton(object self)
    {
        // The pressed button's view becomes the selection that later steps read the item id,
        // category and execution count from. The as-cast gives null for any other sender.
        _selectItemExecutionButtonView = self as ItemExecutionButtonView;
        _objPopupDearDegreeUp.setTouchProtection(true);
        _objDearDegreeView.startOpenAnimation();
    }

    /// <summary>アイテム使用前の確認処理</summary>
    public void clickItemExecutionConfirmationButton(object self)
    {
        _selectItemExecutionButtonView = self as ItemExecutionButtonView;

        // 限界突破アイテムは一律でカード合成画面へ飛ぶ
        if(_selectItemExecutionButtonView._model._category == ItemModel.Category.LIMITBREAK){
            // Limit-break items store their category, sub-category and id in the shared caches and
            // push the card composition scene in limit-break-item mode. No confirmation popup
            // opens for them.
            ItemList.setCacheSelectCategorys(ItemModel.Category.LIMITBREAK, _selectItemExecutionButtonView._model._subCategory);
            ItemList.setCacheSelectItemId(_selectItemId);
            CardCompositionCache.setCompoProcessType(Defs.CompoProcessType.LimitBreakItem);
            SceneManager.Instance.pushScene(SceneManager.Scenes.CardComposition);
            return;
        }
        // The confirmation popup opens as a coroutine with a node list built for the selected
        // execution count.
        StartCoroutine(_objPopup.openAnimetion(
            PopupManager.PopupKey.ItemExecutionConfirmation,
            createNodeInfoListUseItemPopup(_selectItemExecutionButtonView._model._executionNum)));
    }

    /// <summary>回復アイテム確認用のノードリストを生成する</summary>
    NodeInfoList createNodeInfoListUseItemPopup(int executionNum = 0)
    {
        // The list holds one node whose data model is filled from a map of display strings. The
        // point values shown are the current points and the current points plus the recovery
        // amount.
        NodeInfoList _nodeInfoList = new NodeInfoList();
        // Item count left after use: with 10 held and an execution count of 3 this is 7. It falls
        // back to 0 when there is no selection or no held-item entry.
        var _beforNum = _itemUserListDetailModel == null || _selectItemExecutionButtonView == null ? 0 : _itemUserListDetailModel._num - _selectItemExecutionButtonView._model._executionNum;
        // プレイヤー名を取得
        string _playerName = ItemModel.getPlayerPtName(_itemUserListDetailModel._subCategory);
        // 所持ptを取得
        int _playerHavePoint = ItemModel.getPlayerPoint(_itemUserListDetailModel._itemId, _itemUserListDetailModel._subCategory);
        // 回復量の取得
        int _playerAddPoint = playerRecoveryValue(_selectItemId, _selectItemExecutionButtonView._model._executionNum);
        // 回復後の値
        int _afterAddPoint = _playerAddPoint + _playerHavePoint;
        // アイテム画像
        string _thumbnailName = "ItemThumbnail";
        // セリフのJsonObjを作成する
        var _jsonObject = new Dictionary<string, object>
        {
            {DefsJsonKey.ItemDiaUseRecover.RECOVER_DECLARATION , "<color=#F63699>" + _itemUserListDetailModel._name + " × " + _selectItemExecutionButtonView._model._executionNum.ToString() + "</color>を使用します"},
            {DefsJsonKey.ItemDiaUseRecover.RECOVER_CONFIRM ,"よろしいですか？"},
            {DefsJsonKey.ItemDiaUseRecover.RECOVER_ITEM_ID ,_selectItemId},
            {DefsJsonKey.ItemDiaUseRecover.RECOVER_USEITEM ,_itemUserListDetailModel._itemText},
            {DefsJsonKey.ItemDiaUseRecover.RECOVER_CURRENTITEM, _itemUserListDetailModel._num + _itemUserListDetailModel._countName},
            {DefsJsonKey.ItemDiaUseRecover.RECOVER_AFTERITEM, _beforNum + _itemUserListDetailModel._countName},
            {DefsJsonKey.ItemDiaUseRecover.RECOVER_ITEMNAME, _playerName + _spanNumString},
            {DefsJsonKey.ItemDiaUseRecover.RECOVER_CURRENTPOINT, _playerHavePoint.ToString()},
            {DefsJsonKey.ItemDiaUseRecover.RECOVER_AFTERPOINT,_afterAddPoint.ToString()}
        };

        // ノードinfo
        NodeInfo _nodeInfo = createNodeInfoTextconfirm(_jsonObject);
  
        // Only one node is added, so the confirmation shows a single recovery view.
        _nodeInfoList._nodeInfoList.Add(_nodeInfo);
        return _nodeInfoList;
    }

    /// <summary>文字用ノードInfo生成</summary>
    NodeInfo createNodeInfoTextconfirm(Dictionary<string, object> data)
    {
        // Builds a node on the recovery-confirmation view prefab with one data entry: an
        // ItemUseRecoveryModel filled from the given map.
        NodeInfo _nodeInfo = new NodeInfo();
        NodeInfo.NodeData _NodeData = new NodeInfo.NodeData();
        _nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.ITEM_USE_RECOVERY_VIEW;

        ItemUseRecoveryModel _itemUserRecoveryModel = new ItemUseRecoveryModel();
        _itemUserRecoveryModel.DeSerialize(data);
        _NodeData._data = _itemUserRecoveryModel;
        _NodeData._prfabName = DefsClient.NodeDataPrefabPaths.ITEM_USE_RECOVERY;
        _nodeInfo._nodeDataList.Add(_NodeData);
        return _nodeInfo;
    }

    /// <summary>文字用ノードInfo生成</summary>
    NodeInfo createNodeInfoText(string text)
    {
        // Same shape as the confirmation node, but uses the middle text view and a CreateTextModel
        // holding the text at the default font size.
        NodeInfo _nodeInfo = new NodeInfo();
        NodeInfo.NodeData _NodeData = new NodeInfo.NodeData();
        _nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_MIDDLE_TEXT_VIEW;

        CreateTextModel _createTextModel = new CreateTextModel();
        _createTextModel.DeSerialize(createTextJsonObject(text));
        _NodeData._data = _createTextModel;
        _NodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
        _nodeInfo._nodeDataList.Add(_NodeData);
        return _nodeInfo;
    }

    /// <summary>アイテム画像用ノードInfo生成</summary>
    NodeInfo createNodeInfoItemIcon()
    {
        NodeInfo _nodeInfo = new NodeInfo();
        NodeInfo.NodeData _NodeData = new NodeInfo.NodeData();
        _nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.ITEM_ICON_VIEW;

        // アイテムの画像は固定で
        CreateItemThumbnailModel _createItemThumbnailModel = new CreateItemThumbnailModel();
        // The thumbnail is built from the selected item id, with 0 for the other two arguments.
        _createItemThumbnailModel.DeSerialize(_createItemThumbnailModel.createJsonObjData(_selectItemId, 0, 0));
        _NodeData._data = _createItemThumbnailModel;
        _NodeData._prfabName = DefsClient.NodeDataPrefabPaths.ITEM_THUMBNAIL;
        _nodeInfo._nodeDataList.Add(_NodeData);
        return _nodeInfo;
    }

    /// <summary>プレイヤー回復量を取得する(使用回数×回復率×ユーザーMax)</summary>
    int playerRecoveryValue(int id, int num)
    {
        // Recovery = round(max points × rate, halves away from zero) × count, with the rounding
        // done once, before multiplying. Example: a max of 50 and a rate of 0.25 give 12.5,
        // rounded to 13, and a count of 2 gives 26.
        int _value = 0;
        // 最大値
        int _playerMaxPoint = ItemModel.getPlayerMaxPoint(
            _itemUserListDetailModel._itemId,
            _itemUserListDetailModel._subCategory);
        // An id outside the RecoveryItemId enum, or one without an entry in the rate table, yields
        // 0 recovery.
        if (System.Enum.IsDefined(typeof(ItemModel.RecoveryItemId), id))
        {
            ItemModel.RecoveryItemId _enumId = (ItemModel.RecoveryItemId)id;
            if (ItemModel.recoveryItemIdListRecoveryRate.ContainsKey(_enumId))
            {
                _value = (int)System.Math.Round(_playerMaxPoint * ItemModel.recoveryItemIdListRecoveryRate[_enumId],
                    System.MidpointRounding.AwayFromZero)
                        * num;
            }
        }

        return _value;
    }

    /// <summary>プレイヤー文字列のjsonObjを返す</summary>
    Dictionary<string, object> createTextJsonObject(string text)
    {
        // Builds the map handed to CreateTextModel.DeSerialize: the given text plus the default
        // font size.
        Dictionary<string, object> _jsonObject = new Dictionary<string, object>();
        _jsonObject.Add("text", text);
        _jsonObject.Add("fontSize", Defs.DEFAULT_FONT_SIZE);
        return _jsonObject;
    }


    /// <summary>アイテム使用実行処理</summary>
    void clickExecutionItemApi()
    {
        // The confirmation closes first. With no selection, no request is sent.
        _objPopup.closeAnimetion();
        if (_selectItemExecutionButtonView != null)
        {
            // APIに必要なdataの生成を行う
            var _data = new Dictionary<string, object>()
            {
                {Api.AddParamKey.EXE_USE_ITEM_CATEGORY_KEY , _selectItemExecutionButtonView._model._category.ToString()},
                {Api.AddParamKey.EXE_USE_ITEM_SUB_CATEGORY_KEY , _selectItemExecutionButtonView._model._subCategory.ToString()},
                {Api.AddParamKey.EXE_USE_ITEM_ID_KEY, _selectItemExecutionButtonView._model._itemId},
                {Api.AddParamKey.EXE_USE_ITEM_NUM_KEY, _selectItemExecutionButtonView._model._executionNum},
            };
            // Category and sub-category go out as enum names, item id and count as integers. The
            // reply arrives in popupOpenExecutionItemResult.
            StartCoroutine(
                ApiManager.Instance.requestApi(
                Api.Url.EXE_USE_ITEM,
                popupOpenExecutionItemResult,
                _data));
        }
    }

    /// <summary>アイテム使用の結果</summary>
    void popupOpenExecutionItemResult(ApiResult request)
    {
        // A failed request or a non-OK status stops here: no result popup opens and the callback
        // from init is not called.
        if (request._isSuccess && request._processStatus == ApiResult.PROCESS_STATUS.OK)
        {
            // The user-information refresh and the result popup start as separate coroutines. The
            // caller's callback then runs with the same result.
            StartCoroutine(SceneManager.Instance.userInformationApi());
            StartCoroutine(_objPopupSmall.openAnimetion(
                        PopupManager.PopupKey.ItemExecutionResult,
                        createNodeInfoListUseItemResultPopup()));
            _resultCallback(request);
        }
    }

    /// <summary>アイテム使用結果のノードリストを生成する</summary>
    NodeInfoList createNodeInfoListUseItemResultPopup()
    {
        // The player name falls back to an empty string when the sub-category has no entry.
        NodeInfoList _nodeInfoList = new NodeInfoList();
        // プレイヤー名を取得
        var _playerName = ItemModel._itemSubCategoryPlayerName.ContainsKey(
            _itemUserListDetailModel._subCategory) ? ItemModel._itemSubCategoryPlayerName[_itemUserListDetailModel._subCategory] : string.Empty;

        // セリフの定義
        List<string> _textList = new List<string>() {
            string.Empty,
            _playerName + "を回復しました。" };

        // Each string becomes its own text node, so the result shows an empty line followed by the
        // recovery message.
        foreach (var text in _textList)
        {
            CreateTextModel _createTextModel = new CreateTextModel();
            _createTextModel.DeSerialize(createTextJsonObject(text));
            NodeInfo _nodeInfo = new NodeInfo();
            _nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
            // NodeData生成
            NodeInfo.NodeData _NodeData = new NodeInfo.NodeData();
            _NodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
            _NodeData._data = _createTextModel;
            _nodeInfo._nodeDataList.Add(_NodeData);
            _nodeInfoList._nodeInfoList.Add(_nodeInfo);
        }
        return _nodeInfoList;
    }
}
