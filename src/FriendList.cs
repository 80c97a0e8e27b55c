/*
 * Shows the player's friends and lets them remove one through a confirmation popup followed by a
 * result popup. openScene loads card thumbnails, builds one row per cached friend and registers
 * the popups. A row's button stores its node in _selectFriend and opens a confirmation that names
 * that friend. Its OK button runs openFriendReleaseCompletionDialogApi, which sends the removal,
 * refetches the list into the cache, shows the result and rebuilds the rows. Closing the scene
 * deletes the cached friend data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class FriendList : MonoBehaviourBase {

    [SerializeField] private CreateNodeList _objViewList;
    [SerializeField] private RectTransform _viewWidth;
    [SerializeField] private PopupManager _objPopup;
    [SerializeField] private SlideItem _objSlideItem;
    [SerializeField] private Text _isNotText;
    [SerializeField] private CardAssetBundleManager _cardAssetBundleManager;

    /// <summary>
    /// Row chosen in the last confirmation; its name fills the confirmation text and its member id
    /// is sent in the removal request.
    /// </summary>
    CreateFriendListNode _selectFriend;
    #region 画面オープンクローズ
    /// <summary>
    /// Thumbnails are loaded and awaited before the rows are built from the cached friend list.
    /// </summary>
    public override IEnumerator openScene() {
        List<Dictionary<string, object>> cardMansterJsonObj = (List<Dictionary<string, object>>)(Cache.getInstance().get(DefsCache.Friend.CARD_MASTER));
        yield return StartCoroutine(_cardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, cardMansterJsonObj));
        List<GameObject> createViewObject = _objViewList.create(createNodeInfoList());
        // The empty-list text is enabled only when the cached friend list has no entries.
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
    public override IEnumerator closeScene(SceneManager.Scenes nextScene) {
        // Cached friend data is deleted as closing starts, and then the close waits for the
        // seconds the slide-out animation returns.
        Friend.delCacheFriendData();
        yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
    }
    #endregion

    #region Popup初期化処理
    /// <summary>
    /// ポップアップを初期化する
    /// </summary>
    private void initializationPopup() {
        // Cancel and close buttons only run the close animation; OK starts the removal request.
        _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);

        List<PopupButtonModel> confirmationButtons = new List<PopupButtonModel>(){
        new PopupButtonModel(DefsStr.PopupButtonText.CANCEL  , DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion),
        new PopupButtonModel(DefsStr.PopupButtonText.OK  , DefsClient.CommonSpriteNames.BTN_ON, openFriendReleaseCompletionDialog)
        };
        List<PopupButtonModel> resultButtons = new List<PopupButtonModel>(){
        new PopupButtonModel(DefsStr.PopupButtonText.CLOSE  , DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion),
        };

        _objPopup.setPopupButtonData(PopupManager.PopupKey.Confirmation, "フレンド解除確認" , confirmationButtons);
        _objPopup.setPopupButtonData(PopupManager.PopupKey.Result, "フレンド解除完了" , resultButtons);
    }

    /// <summary>
    /// フレンド解除確認ポップアップを開く
    /// </summary>
    public void openFriendReleaseConfirmationDialog(object self)
    {
        CreateFriendListNode model = self as CreateFriendListNode;
        _selectFriend =  model;
        // Touch protection is turned on before the confirmation popup opens.
        _objPopup.setTouchProtection(true);
        StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.Confirmation, textConfirmation(createNameConfirmationText())));
    }

    /// <summary>
    /// 確認ポップアップに表示する名前を作成する。
    /// </summary>
    /// <returns>確認ポップアップに表示する名前</returns>
    string createNameConfirmationText() {
        // For a friend named A, the text is 「A」との, then the friend concept name, then を解除しますか？.
        return "「" + _selectFriend._model._name + "」との" + DefsStr.ConceptName.FRIEND + "を解除しますか？";
    }

    /// <summary>
    /// フレンド解除完了ポップアップに表示する文を作成する
    /// </summary>
    string createReleaseCompletionText() {
        return DefsStr.ConceptName.FRIEND + "を解除しました";
    }

    /// <summary>
    /// フレンド解除完了ポップアップを開く
    /// </summary>
    void openFriendReleaseCompletionDialog() {
        StartCoroutine(openFriendReleaseCompletionDialogApi());
    }

    /// <summary>
    /// Runs the removal request, then stops with the popup closed on a non-OK status. Otherwise it
    /// refetches the list, updates the master and friend cache, awaits the result popup and
    /// rebuilds the rows.
    /// </summary>
    IEnumerator openFriendReleaseCompletionDialogApi() {
        Dictionary<string, object> param = new Dictionary<string, object>(){
            {"to_mid" , _selectFriend._model._mid},
        };
        ApiResult apiresult = null;
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
            Api.Url.DEL_FRIEND,
            (ApiResult resutl) => {apiresult = resutl;},
            param));
        if (apiresult._apiStatus != ApiResult.STATUS.OK) {
            _objPopup.closeAnimetion();
            yield break;
        }
        _objPopup.setTouchProtection(true);

        // This request overwrites apiresult, so the cache updates below use the refetched list and
        // not the removal response.
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
            Api.Url.GET_FRIEND_LIST,
            (ApiResult resutl) => {apiresult = resutl;} ));
        CacheMasterDataManager.setCardRelatedMasterDataList(apiresult._data);

        Friend.setCacheFriendData(apiresult._data);

        // The result popup's opening is awaited before the old rows are deleted and rebuilt from
        // the refreshed cache.
        yield return StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.Result, textConfirmation(createReleaseCompletionText())));

        //viewリスト削除
        _objViewList.deleteCreateList();
        List<GameObject> createViewObject = _objViewList.create(createNodeInfoList());
        _isNotText.enabled = getCacheFriendList().Count > 0 ? false : true;
    }

    //フレンド一覧をキャッシュから取り出す
    List<Dictionary<string, object>> getCacheFriendList() {
        // Casts whatever the cache holds under the friend list key.
        return (List<Dictionary<string, object>>)Cache.getInstance().get(DefsCache.Friend.LIST_FRIEND);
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
            "openFriendReleaseConfirmationDialog"
        };
        List<Dictionary<string, object>> friendList = getCacheFriendList();

        //NodeInfo作成
        NodeInfo createViewNode = new NodeInfo();
        createViewNode._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.FRIEND_LIST_VIEW;

        //NodeData作成
        foreach (Dictionary<string, object> value in friendList) {

            //必要なデータ作成
            value.Add(DefsJsonKey.FriendListNode.ACTION, action);

            //データ作成
            CreateFriendListNodeModel model = new CreateFriendListNodeModel(CreateFriendListNodeModel.Type.List);
            // Rows use the List type, whereas the pending-approval screen uses ApprovalPending.
            model.DeSerialize(value);

            //データ生成
            NodeInfo.NodeData data = new NodeInfo.NodeData();
            data._prfabName = DefsClient.NodeDataPrefabPaths.FRIEND_LIST_NODE;
            data._data = model;
            createViewNode._nodeDataList.Add(data);
        }

        //NodeInfoList作成
        createNodeInfo._nodeInfoList.Add(createViewNode);

        //NodeInfoList作成_アクション
        createNodeInfo._actionList.Add(openFriendReleaseConfirmationDialog);

        return createNodeInfo;
    }

    /// <summary>
    /// Builds the same single centered text body as the pending-approval screen, at the default
    /// font size.
    /// </summary>
    public NodeInfoList textConfirmation(string text = "") {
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
