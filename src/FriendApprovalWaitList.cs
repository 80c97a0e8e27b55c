/*
 * Shows the pending friend requests and lets the player approve or deny one, or deny all, through
 * confirmation popups. openScene loads card thumbnails, builds the rows from the cached pending
 * list and registers the popup buttons. A row's button stores its node in _selectFriend and opens
 * a confirmation popup. That popup's OK button runs openSelectPopupApi, which sends the decision,
 * refetches the friend list into the cache, closes or swaps the popup and rebuilds the rows from
 * the refreshed cache.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class FriendApprovalWaitList : MonoBehaviourBase {

    [SerializeField] private CreateNodeList _objViewList;
    [SerializeField] private RectTransform _viewWidth;
    [SerializeField] private PopupManager _objPopup;
    [SerializeField] private SlideItem _objSlideItem;
    [SerializeField] private Text _isNotText;
    [SerializeField] private CardAssetBundleManager _cardAssetBundleManager;

    /// <summary>
    /// Sent to the server as its int value in the accept parameter: Approval is 0, Denial 1 and
    /// AllDenial 2.
    /// </summary>
    private enum SelectType {
        Approval,
        Denial,
        AllDenial
    }

    /// <summary>
    /// Row chosen by the last approval or denial confirmation; openSelectPopupApi reads its member
    /// id. openAllDenialConfirmationPopup does not set it, so an all-deny request sends the id of
    /// the last row chosen, or 0 if none was chosen.
    /// </summary>
    CreateFriendListNode _selectFriend;

    #region 画面オープンクローズ
    /// <summary>
    /// The card thumbnail bundle is loaded and awaited before the rows are built, and the popups
    /// are registered after the rows exist.
    /// </summary>
    public override IEnumerator openScene() {
        List<Dictionary<string, object>> cardMansterJsonObj = (List<Dictionary<string, object>>)(Cache.getInstance().get(DefsCache.Friend.CARD_MASTER));
        yield return StartCoroutine(_cardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, cardMansterJsonObj));
        List<GameObject> createViewObject = _objViewList.create(createNodeInfoList());
        // The empty-list text is enabled only when the cached pending list has no entries.
        _isNotText.enabled = getCacheFriendList().Count > 0 ? false : true;
        initializationPopup();

        yield return true;
    }
    #endregion

    #region 画面オープンアニメーション
    public override IEnumerator openAnimation() {
        _objSlideItem.animetionInSide();
        yield return true;
    }
    #endregion

    #region 画面クローズ
    /// <summary>
    /// Waits for the number of seconds the slide-out animation returns before the scene finishes
    /// closing.
    /// </summary>
    public override IEnumerator closeScene(SceneManager.Scenes nextScene) {
        yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
    }
    #endregion

    #region Popup初期化処理
    /// <summary>
    /// ポップアップを初期化する
    /// </summary>
    private void initializationPopup() {
        // The popup view prefab is created first, then each popup key gets a title and buttons.
        // Cancel and close buttons only run the close animation, while each OK button starts the
        // matching request.
        _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);

        List<PopupButtonModel> approvalConfirmation =new List<PopupButtonModel>() {
         new PopupButtonModel(DefsStr.PopupButtonText.CANCEL  , DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion),
        new PopupButtonModel(DefsStr.PopupButtonText.OK  , DefsClient.CommonSpriteNames.BTN_ON, openApprovalCompletionPopup)
        };
        List<PopupButtonModel> approvalCompletion = new List<PopupButtonModel>() {
        new PopupButtonModel(DefsStr.PopupButtonText.CLOSE  , DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion),
        };
        List<PopupButtonModel> denialConfirmation =new List<PopupButtonModel>() {
        new PopupButtonModel(DefsStr.PopupButtonText.CANCEL  , DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion),
        new PopupButtonModel(DefsStr.PopupButtonText.OK  , DefsClient.CommonSpriteNames.BTN_ON, openDenialCompletionPopup)
        };
        List<PopupButtonModel> allDenialConfirmation =new List<PopupButtonModel>() {
        new PopupButtonModel(DefsStr.PopupButtonText.CANCEL  , DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion),
        new PopupButtonModel(DefsStr.PopupButtonText.OK  , DefsClient.CommonSpriteNames.BTN_ON, openAllDenialCompletionPopup)
        };
        List<PopupButtonModel> deniedCompletion = new List<PopupButtonModel>() {
        new PopupButtonModel(DefsStr.PopupButtonText.CLOSE  , DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion),
        };

        _objPopup.setPopupButtonData(PopupManager.PopupKey.ApprovalConfirmation , "承認確認" , approvalConfirmation);
        _objPopup.setPopupButtonData(PopupManager.PopupKey.ApprovalCompletion   , "承認完了" , approvalCompletion);
        _objPopup.setPopupButtonData(PopupManager.PopupKey.DeniedConfirmation   , "拒否確認" , denialConfirmation);
        _objPopup.setPopupButtonData(PopupManager.PopupKey.AllDeniedConfirmation, "一括拒否確認" , allDenialConfirmation);
        _objPopup.setPopupButtonData(PopupManager.PopupKey.DeniedCompletion     , "拒否完了" , deniedCompletion);
    }
    /// <summary>
    /// 一括拒否確認ポップアップを開く
    /// </summary>
    public void openAllDenialConfirmationPopup() 
    {
        StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.AllDeniedConfirmation, textData("フレンド申請を一括拒否をしますか？")));
    }
    /// <summary>
    /// 承認確認ポップアップを開く
    /// </summary>
    public void openApprovalConfirmationPopup(object self)
    {
        // The row node arrives as object; the as cast yields null for any other type, and that
        // null is stored as the selection.
        CreateFriendListNode model = self as CreateFriendListNode;
        _selectFriend = model;
        StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.ApprovalConfirmation, textData("フレンド申請を承認しますか？")));
    }
    /// <summary>
    /// 拒否確認ポップアップを開く
    /// </summary>
    public void openDenialConfirmationPopup(object self) 
    {
        CreateFriendListNode model = self as CreateFriendListNode;
        _selectFriend = model;
        StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.DeniedConfirmation,textData("フレンド申請を拒否しますか？")));
    }
    /// <summary>
    /// 承認完了ポップアップを開く
    /// </summary>
    private void openApprovalCompletionPopup()
    {
        // Each OK handler only starts openSelectPopupApi with its own decision value.
        StartCoroutine(openSelectPopupApi(SelectType.Approval));
    }
    /// <summary>
    /// 拒否完了ポップアップを開く
    /// </summary>
    private void openDenialCompletionPopup()
    {
        StartCoroutine(openSelectPopupApi(SelectType.Denial));
    }
    /// <summary>
    /// 一括拒否完了ポップアップを開く
    /// </summary>
    private void openAllDenialCompletionPopup()
    {
        StartCoroutine(openSelectPopupApi(SelectType.AllDenial));
    }
    /// <summary>
    /// 呼ばれたタイミングに応じて承認、拒否をする
    /// </summary>
    private IEnumerator openSelectPopupApi(SelectType accept)
    {
        // mid stays 0 when no row has been selected.
        int mid = 0;
        if (_selectFriend != null) {
            mid = _selectFriend._model._mid;
        }

        Dictionary<string, object> param = new Dictionary<string, object>(){
            {"to_mid" , mid},
            {"accept" , (int)accept},
        };
        // Touch protection is switched on before the first request goes out.
        _objPopup.setTouchProtection(true);
        ApiResult apiresult = null;
        // The callback stores the result so its status can be checked after the request coroutine
        // ends.
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
            Api.Url.EXE_FRIEND_APPROVAL,
            (ApiResult resutl) => { apiresult = resutl; },
            param));
        // On any status other than OK, the popup closes and the coroutine stops, so the cache and
        // the rows stay as they were.
        if (apiresult._apiStatus != ApiResult.STATUS.OK) {
            _objPopup.closeAnimetion();
            yield break;
        }

        // This request overwrites apiresult, so the following steps use the refetched list data
        // and not the approval response.
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
            Api.Url.GET_FRIEND_LIST,
            (ApiResult resutl) => { apiresult = resutl; }));
        // The refetched response refreshes the card-related master data and then the cached friend
        // data.
        CacheMasterDataManager.setCardRelatedMasterDataList(apiresult._data);

        Friend.setCacheFriendData(apiresult._data);

        // Approval only closes the popup. Both denial kinds open the denial result popup only if
        // the refetch reports success, and they wait for its opening animation.
        if (accept == SelectType.Approval) {
            _objPopup.closeAnimetion();
        }else if(apiresult._isSuccess){
            //拒否完了ポップアップを開く
            yield return StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.DeniedCompletion, textData("フレンド承認の拒否をしました")));
        }

        //viewリスト削除
        _objViewList.deleteCreateList();
        // The old rows are deleted and rebuilt from the cache, so the rows and the empty text
        // follow the refreshed data.
        List<GameObject> createViewObject = _objViewList.create(createNodeInfoList());
        _isNotText.enabled = getCacheFriendList().Count > 0 ? false : true;
        
    }

    //フレンド一覧をキャッシュから取り出す
    List<Dictionary<string, object>> getCacheFriendList() {
        // Casts whatever the cache holds under the pending-approval key; createNodeInfoList
        // handles a null result.
        return (List<Dictionary<string, object>>)Cache.getInstance().get(DefsCache.Friend.LIST_APPOROVE);
    }

    #endregion

    #region NodeInfoリスト作成
    /// <summary>
    /// NodeInfo
    /// </summary>
    private NodeInfoList createNodeInfoList() {
        //作成用クラス作成
        NodeInfoList createNodeInfo = new NodeInfoList();

        //アクション設定
        List<object> action = new List<object>(){
            "openApprovalConfirmationPopup"
        };
        // Each row gets the approval and denial handler names as one-element lists under the two
        // action keys.
        List<object> action2 = new List<object>(){
            "openDenialConfirmationPopup"
        };

        List<Dictionary<string, object>> friendList = getCacheFriendList();

        // With no cached list, an empty NodeInfoList is returned and no rows are built.
        if (friendList == null) {
            return createNodeInfo;
        }

        //NodeInfo作成
        NodeInfo createViewNode = new NodeInfo();
        createViewNode._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.FRIEND_LIST_VIEW;

        //NodeData作成
        foreach (Dictionary<string, object> value in friendList) {
            //必要なデータ作成
            value.Add(DefsJsonKey.FriendListNode.ACTION_APPROVAL, action);
            // Add writes into the cached dictionaries themselves and throws ArgumentException if
            // an entry already has these keys, so each cached entry can pass through here only
            // once.
            value.Add(DefsJsonKey.FriendListNode.ACTION_DENIAL, action2);

            // Each entry becomes a pending-approval row model inside the single friend list view
            // node.
            CreateFriendListNodeModel model = new CreateFriendListNodeModel(CreateFriendListNodeModel.Type.ApprovalPending);
            model.DeSerialize(value);
            NodeInfo.NodeData data = new NodeInfo.NodeData();
            data._prfabName = DefsClient.NodeDataPrefabPaths.FRIEND_LIST_NODE;
            data._data = model;
            createViewNode._nodeDataList.Add(data);
        }

        //NodeInfoList作成
        createNodeInfo._nodeInfoList.Add(createViewNode);

        //NodeInfoList作成_アクション
        createNodeInfo._actionList.Add(openApprovalConfirmationPopup);
        // Registers the two handlers that the rows' action names refer to; both take the row node
        // as object.
        createNodeInfo._actionList.Add(openDenialConfirmationPopup);

        return createNodeInfo;
    }
    /// <summary>
    /// Builds a popup body made of one view node holding one text item, centered and at the default
    /// font size. For example, textData of a question gives a list with a single text row.
    /// </summary>
    public NodeInfoList textData(string text = "") {
        //作成用クラス作成
        NodeInfoList createNodeInfo = new NodeInfoList();

        Dictionary<string, object> jsonTestData = new Dictionary<string, object>(){
            {"alignment" , Defs.ALIGNMENT_CENTER},
            {"fontSize" , Defs.DEFAULT_FONT_SIZE},
            {"text" , text},
        };

        NodeInfo createViewNode = new NodeInfo();
        createViewNode._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;
        CreateTextModel model = new CreateTextModel();
        model.DeSerialize(jsonTestData);
        NodeInfo.NodeData data = new NodeInfo.NodeData();
        data._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
        data._data = model;
        createViewNode._nodeDataList.Add(data);
        createNodeInfo._nodeInfoList.Add(createViewNode);
        return createNodeInfo;
    }
    #endregion

}
