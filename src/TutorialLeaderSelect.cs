/*
 * Runs the tutorial's leader selection. Opening the scene reports its tutorial id, slides out the
 * main menu, registers two popups and reads the selectable characters from TutorialCache. It
 * passes their ids to TutorialManager and hands the models to TutorialLeaderSelectViewManager with
 * onClickOpenConfirmationPopup as the selection callback. When no characters are found, the
 * no-data popup opens, and its Close button returns to the title. Picking a character records its
 * id and opens a confirmation popup. OK then checks the cached leader id against the loaded ids
 * before advancing to the next tutorial scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TutorialLeaderSelect : MonoBehaviourBase
{
    [SerializeField]
    private PopupManager _objPopup;

    [SerializeField]
    private GameObject _objLeaderSelectManager;

    /// <summary>
    /// Keys that tie the popup models registered in initializationPopup to the openAnimetion calls.
    /// </summary>
    public readonly string POPUP_KEY_CONFIRMATION = "Confirmation";
    public readonly string POPUP_KEY_NO_DATA = "NoData";

    /// <summary>
    /// Ids of the selectable characters; used again in actionTutorialNextScene to validate the
    /// cached leader id.
    /// </summary>
    private List<int> _leaderCharaIds = new List<int>();
    private List<GetTutorialCharaDetailModel> _selectCharaModels = new List<GetTutorialCharaDetailModel>();

    /// <summary>
    /// Font size for both lines of the confirmation popup text.
    /// </summary>
    private int SELECT_FONT_SIZE = 27;

    /// <summary>
    /// シーンオープン.
    /// </summary>
    /// <returns> The scene.</returns>
    public override IEnumerator openScene()
    {
        Dictionary<string, object> param = new Dictionary<string, object>()
        {
            {"tutorial_id", (int)SceneManager.Scenes.TutorialLeaderSelect }
        };
        yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.TUTORIAL_CHECK_EXE, null, param);

        //mainMenuを閉じる
        SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true, true);

        //Popup
        yield return StartCoroutine(initializationPopup());

        //チュートリアルで選択出来るキャラクター
        Dictionary<string, object> jsonObj;
        jsonObj = SingletonMonoBehaviour<TutorialCache>.Instance.getGetTutorialCharaCache();
        var getTutorialCharaModel = new GetTutorialCharaModel(jsonObj);

        // A missing select list leaves both lists empty, which leads to the no-data popup below.
        if (getTutorialCharaModel != null && getTutorialCharaModel._selectList != null)
        {
            foreach (GetTutorialCharaDetailModel model in getTutorialCharaModel._selectList)
            {
                _selectCharaModels.Add(model);
                _leaderCharaIds.Add(model._characterId);
            }
        }

        // Passed even when empty, before the view is initialised.
        SingletonMonoBehaviour<TutorialManager>.Instance.setChkLeaderCharaIds(_leaderCharaIds);

        // 選択する行動のコールバック
        if (0 < _selectCharaModels.Count)
        {
            // The view manager gets a single callback, the confirmation opener.
            List<UnityAction<object>> actionList = new List<UnityAction<object>>() { onClickOpenConfirmationPopup };
            _objLeaderSelectManager.GetComponent<TutorialLeaderSelectViewManager>().init(_selectCharaModels, actionList);
        }
        else
        {
            yield return StartCoroutine(_objPopup.openAnimetion(POPUP_KEY_NO_DATA, createNodeInfoListDateNoDataPopup(), false));
        }

        yield return null;
    }

    /// <summary>
    /// 確認ポップアップを使うための初期化
    /// </summary>
    /// <returns></returns>
    private IEnumerator initializationPopup()
    {
        // Both popup models are registered together in one setButtonModelList call: Confirmation's
        // OK goes to actionTutorialNextScene and NoData's Close goes to actionTitleScene.
        _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);

        List<PopupButtonModel> confirmationPopup = new List<PopupButtonModel>()
        {
            new PopupButtonModel(DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion),
            new PopupButtonModel(DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, actionTutorialNextScene)
        };
        PopupButtonModelList confirmationModel = new PopupButtonModelList();
        confirmationModel.setModel(POPUP_KEY_CONFIRMATION, "チームリーダー確認", confirmationPopup, null);

        List<PopupButtonModel> noDataPopup = new List<PopupButtonModel>()
        {
            new PopupButtonModel(DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, actionTitleScene)
        };
        PopupButtonModelList noDataModel = new PopupButtonModelList();
        noDataModel.setModel(POPUP_KEY_NO_DATA, DefsStr.PopupTitle.COMMUNICATION_ERROR, noDataPopup, null);

        List<PopupButtonModelList> modelList = new List<PopupButtonModelList>() { confirmationModel, noDataModel };

        _objPopup.setButtonModelList(modelList);

        yield return true;
    }
    
    /// <summary>
    /// Closes the popup before pushing the title scene.
    /// </summary>
    private void actionTitleScene()
    {
        _objPopup.closeAnimetion();

        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Title);
    }

    /// <summary>
    /// 確認ポップアップを開く処理.
    /// </summary>
    /// <param name="self"> Self.</param>
    public void onClickOpenConfirmationPopup(object self)
    {
        // Touch protection is turned on before the confirmation popup opens.
        _objPopup.setTouchProtection(true);
        // The cast gives null when self is not a TutorialLeaderSelectViewManager.
        TutorialLeaderSelectViewManager view = self as TutorialLeaderSelectViewManager;

        StartCoroutine(_objPopup.openAnimetion(POPUP_KEY_CONFIRMATION, createNodeInfoListConfirmationPopup(view), false));
    }

    private void actionTutorialNextScene()
    {
        int selectLeaderId = SingletonMonoBehaviour<TutorialCache>.Instance.getLeaderSelectCharaIdCache();

        // The id read from TutorialCache must be one of the ids loaded in openScene; otherwise the
        // confirmation closes and the no-data popup takes its place.
        if(SingletonMonoBehaviour<TutorialManager>.Instance.isLeaderIdByList(selectLeaderId, _leaderCharaIds) == false)
        {
            _objPopup.closeAnimetion();
            _objPopup.setTouchProtection(true);
            StartCoroutine(_objPopup.openAnimetion(POPUP_KEY_NO_DATA, createNodeInfoListDateNoDataPopup(), false));
        }
        else
        {
            _objPopup.closeAnimetion();
            SingletonMonoBehaviour<TutorialManager>.Instance.changeSceneNextTutorial();
        }
    }

    /// <summary>
    /// 確認ポップアップのデータを作る処理.
    /// </summary>
    /// <returns> The node info list date confirmation popup.</returns>
    /// <param name="view"> View.</param>
    private NodeInfoList createNodeInfoListConfirmationPopup(TutorialLeaderSelectViewManager view)
    {
        // Building the popup also records the chosen character in TutorialManager, so each opening
        // of the confirmation updates the selection.
        SingletonMonoBehaviour<TutorialManager>.Instance.setLeaderSelectCharaId(view._characterId);

        // A blank spacer line, then the view's popup text, both centered at SELECT_FONT_SIZE.
        List<Dictionary<string, object>> jsonObjList = new List<Dictionary<string, object>>()
        {
            CreateText.createPopupText(string.Empty, Defs.ALIGNMENT_CENTER, SELECT_FONT_SIZE),
            CreateText.createPopupText(view._popupText, Defs.ALIGNMENT_CENTER, SELECT_FONT_SIZE)
        };

        NodeInfoList nodeInfoList = new NodeInfoList();
        NodeInfo nodeInfo = new NodeInfo();
        nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;

        foreach (Dictionary<string, object> json in jsonObjList)
        {
            CreateTextModel model = new CreateTextModel();
            model.DeSerialize(json);
            NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
            nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
            nodeData._data = model;
            nodeInfo._nodeDataList.Add(nodeData);
        }

        nodeInfoList._nodeInfoList.Add(nodeInfo);

        return nodeInfoList;
    }

    /// <summary>
    /// ポップアップ（情報なし）のデータを作る処理
    /// </summary>
    /// <returns></returns>
    private NodeInfoList createNodeInfoListDateNoDataPopup()
    {
        NodeInfoList nodeInfoList = new NodeInfoList();
        NodeInfo nodeInfo = new NodeInfo();
        nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;

        // A single centered line and no custom font size, unlike the confirmation popup.
        Dictionary<string, object> json = CreateText.createPopupText("[0001]遷移が正しくありません。", "center");
        CreateTextModel model = new CreateTextModel();
        model.DeSerialize(json);
        NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
        nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
        nodeData._data = model;
        nodeInfo._nodeDataList.Add(nodeData);

        nodeInfoList._nodeInfoList.Add(nodeInfo);

        return nodeInfoList;
    }
}
