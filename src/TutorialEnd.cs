/*
 * Finishes the tutorial by naming the player. Opening the scene reports this scene's tutorial id,
 * creates the user, configures three popups and only then enables the name input. The confirm
 * button checks the name length and opens either a confirmation or an invalid-input popup; OK
 * sends the name through UserInfo, and a clean success starts exeTutorialEndApi, which checks the
 * cached leader id, posts the end-of-tutorial request and then moves on or offers a return to the
 * title. The loading indicator started before the name request is ended on every branch that
 * follows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// チュートリアル完了
/// </summary>
public class TutorialEnd : MonoBehaviourBase
{
    /// <summary>
    /// Supplies the name-change request coroutine whose callback drives the rest of the completion
    /// flow.
    /// </summary>
    [SerializeField]
    private UserInfo _userInfo;

    [SerializeField]
    private GameObject _gameObjNameInput;

    [SerializeField]
    private PopupManager _objPopup;

    [SerializeField]
    private Text _textName;

    /// <summary>
    /// Returns the current character count of _textName, which onClickOpenConfirmationPopup
    /// compares against the nickname limit.
    /// </summary>
    public int _nameMaxSize
    {
        get
        {
            return _textName.text.Length;
        }
    }

    private void Awake()
    {
    }

    /// <summary>
    /// シーンオープン.
    /// </summary>
    /// <returns> The scene.</returns>
    public override IEnumerator openScene()
    {
        //チュートリアル完了をセットする。
        Dictionary<string, object> param = new Dictionary<string, object>()
        {
            {"tutorial_id", (int)SceneManager.Scenes.TutorialEnd }
        };
        // Reports the TutorialEnd scene value as tutorial_id before user creation and popup setup.
        yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.TUTORIAL_CHECK_EXE, null, param);
        //UserIdを生成する。
        yield return StartCoroutine(GetComponent<UserCreate>().createUserExec());
        //PopupManager
        yield return StartCoroutine(initializationPopup());

        //決定ボタンを使えるようにする
        _gameObjNameInput.SetActive(true);
    }

    /// <summary>
    /// シーンが閉じた
    /// </summary>
    /// <param name="nextScene">遷移するシーン</param>
    /// <returns>終了ステータス</returns>
    public override IEnumerator closeScene(SceneManager.Scenes nextScene)
    {
        // Runs whatever scene comes next, since nextScene is not inspected.
        SingletonMonoBehaviour<TutorialManager>.Instance.destroyByTutorialClear();
        yield return null;
    }

    /// <summary>
    /// 名前指定時.
    /// </summary>
    public void onClickTutorialEnd()
    {
        // Closes the confirmation popup first, then sends whatever name the text currently holds.
        _objPopup.closeAnimetion();
        exeUserNameApi(_textName.text);

    }

    /// <summary>
    /// 名前変更処理.
    /// </summary>
    private void exeUserNameApi(string name = "")
    {
        // Loading starts here and is ended either in the failure branch of the callback or at the
        // end of exeTutorialEndApi.
        SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();

        StartCoroutine(_userInfo.exeUserNameApi(name, exeUserNameApiCallback));
    }

    /// <summary>
    /// 名前変更コールバック処理.
    /// </summary>
    private void exeUserNameApiCallback(ApiResult callback)
    {
        // Both conditions must hold: a successful result with a non-empty process message still
        // counts as failure.
        if (callback._isSuccess && callback._processMessage == string.Empty)
        {
            //名前成功したのをみてチュートリアルAPI送信.
            StartCoroutine(exeTutorialEndApi());
           
        }
        else
        {
            // Clearing the name makes its length 0, so the next confirm press shows the
            // invalid-input popup until the text is filled again.
            _textName.text = string.Empty;
            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();
        }
    }

    /// <summary>
    /// チュートリアルAPI送信
    /// </summary>
    /// <returns></returns>
    private IEnumerator exeTutorialEndApi()
    {
        int charaId = SingletonMonoBehaviour<TutorialCache>.Instance.getLeaderSelectCharaIdCache();
        // The leader id cached during leader selection must appear in TutorialManager's leader
        // list; otherwise the end request is not sent.
        if(SingletonMonoBehaviour<TutorialManager>.Instance.isLeaderIdByList(charaId) == true)
        {
            Dictionary<string, object> param = new Dictionary<string, object>()
            {
                { Api.AddParamKey.EXE_TUTORIAL_END_LEADERID, charaId }
            };

            ApiResult callback = null;
            // The lambda stores the result so it can be read once the request coroutine has
            // finished.
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_TUTORIAL_END, (ApiResult result) =>
            {
                callback = result;
            }, param));

            // On success the tutorial is marked ended and the next scene is requested before the
            // master data cache is cleared.
            if (callback._isSuccess == true)
            {
                SingletonMonoBehaviour<TutorialManager>.Instance.executionTutorialEnd();
                SingletonMonoBehaviour<TutorialManager>.Instance.changeSceneNextTutorial();

                CacheMasterDataManager.removeAllMasterDataListOfProperty(); // 全マスタデータのキャッシュを削除する
            }
            else
            {
                // A failed end request shows the NgValue popup, whose only button leads back to
                // the title.
                StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.NgValue, createNodeInfoListDateNgTutorialPopup()));
            }

            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();
        }
        else
        {
            // An unknown leader id takes the same NgValue path as a failed request, without
            // contacting the server.
            StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.NgValue, createNodeInfoListDateNgTutorialPopup()));
            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();
        }

        yield return null;
    }

    /// <summary>
    /// タイトルシーンへ推移処理.
    /// </summary>
    private void onClickPushSceneTitle()
    {
        // Bound to the NgValue popup's single button in initializationPopup.
        _objPopup.closeAnimetion();
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Title);
    }

    /// <summary>
    /// 確認ポップアップを使うための初期化
    /// </summary>
    /// <returns></returns>
    private IEnumerator initializationPopup()
    {
        // Registers three popup configurations by key: Confirmation with Cancel and OK, where OK
        // calls onClickTutorialEnd; NgInputValue with a Close button; and NgValue with a to-title
        // button.
        _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);

        List<PopupButtonModel> buttonsConfirmation = new List<PopupButtonModel>()
        {
            new PopupButtonModel(DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion),
            new PopupButtonModel(DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, onClickTutorialEnd)
        };

        List<PopupButtonModel> buttonsNgInputValue = new List<PopupButtonModel>()
        {
            new PopupButtonModel(DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion)
        };

        List<PopupButtonModel> buttonsNgValue = new List<PopupButtonModel>()
        {
            new PopupButtonModel(DefsStr.PopupButtonText.TO_TITLE, DefsClient.CommonSpriteNames.BTN_ON, onClickPushSceneTitle)
        };

        _objPopup.setPopupButtonData(PopupManager.PopupKey.Confirmation, "確認", buttonsConfirmation);
        _objPopup.setPopupButtonData(PopupManager.PopupKey.NgInputValue, string.Empty, buttonsNgInputValue);
        _objPopup.setPopupButtonData(PopupManager.PopupKey.NgValue, string.Empty, buttonsNgValue);

        yield return true;
    }

    /// <summary>
    /// 確認ポップアップを開く.
    /// </summary>
    public void onClickOpenConfirmationPopup()
    {
        //文字数チェック
        if ((0 < _nameMaxSize) && (_nameMaxSize <= Defs.NICKNAME_MAX_SIZE))
        {
            // Accepts lengths from 1 up to Defs.NICKNAME_MAX_SIZE inclusive; an empty name with
            // length 0 falls to the invalid-input popup.
            StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.Confirmation, createNodeInfoListDateConfirmationPopup()));
        }
        else
        {
            StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.NgInputValue, createNodeInfoListDateNgInputPopup()));
        }
    }

    /// <summary>
    /// Three centered lines: a blank spacer, the entered name, then the confirmation question.
    /// </summary>
    private NodeInfoList createNodeInfoListDateConfirmationPopup()
    {
        List<Dictionary<string, object>> jsonObjList = new List<Dictionary<string, object>>()
        {
            CreateText.createPopupText(string.Empty, "center"),
            CreateText.createPopupText(_textName.text, "center"),
            CreateText.createPopupText("でよろしいですか？", "center"),
        };
        return createNodeInfoListByText(jsonObjList);
    }

    private NodeInfoList createNodeInfoListDateNgInputPopup()
    {
        List<Dictionary<string, object>> jsonObjList = new List<Dictionary<string, object>>()
        {
            CreateText.createPopupText(string.Empty, "center"),
            CreateText.createPopupText("入力が正しくありません", "center"),
        };
        return createNodeInfoListByText(jsonObjList);
    }

    /// <summary>
    /// Shown whenever the end-of-tutorial step fails; its popup key only offers the return to the
    /// title.
    /// </summary>
    private NodeInfoList createNodeInfoListDateNgTutorialPopup()
    {
        List<Dictionary<string, object>> jsonObjList = new List<Dictionary<string, object>>()
        {
            CreateText.createPopupText(string.Empty, "center"),
            CreateText.createPopupText("情報が正しくありません", "center"),
            CreateText.createPopupText("タイトルからやり直してください", "center")
        };
        return createNodeInfoListByText(jsonObjList);
    }

    /// <summary>
    /// Wraps one text dictionary in a list so it goes through the list overload.
    /// </summary>
    private NodeInfo createNodeInfoByText(Dictionary<string, object> jsonObj)
    {
        List<Dictionary<string, object>> jsonObjList = new List<Dictionary<string, object>>()
        {
            jsonObj
        };
        return createNodeInfoByText(jsonObjList);
    }

    /// <summary>
    /// Builds a single popup text view with one TEXT node per dictionary, in list order; an empty
    /// list gives a view with no nodes.
    /// </summary>
    private NodeInfo createNodeInfoByText(List<Dictionary<string, object>> jsonObjList)
    {
        NodeInfo nodeInfo = new NodeInfo();
        nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;

        foreach(Dictionary<string, object> json in jsonObjList)
        {
            CreateTextModel model = new CreateTextModel();
            model.DeSerialize(json);

            NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
            nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
            nodeData._data = model;
            nodeInfo._nodeDataList.Add(nodeData);
        }

        return nodeInfo;
    }

    private NodeInfoList createNodeInfoListByText(Dictionary<string, object> jsonObj)
    {
        List<Dictionary<string, object>> jsonObjList = new List<Dictionary<string, object>>()
        {
            jsonObj
        };
        return createNodeInfoListByText(jsonObjList);
    }

    /// <summary>
    /// Every popup built here holds exactly one NodeInfo.
    /// </summary>
    private NodeInfoList createNodeInfoListByText(List<Dictionary<string, object>> jsonObjList)
    {
        NodeInfoList nodeInfoList = new NodeInfoList();
        NodeInfo nodeInfo = createNodeInfoByText(jsonObjList);
        nodeInfoList._nodeInfoList.Add(nodeInfo);

        return nodeInfoList;
    }
}
