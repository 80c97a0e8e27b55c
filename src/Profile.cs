/*
 * Runs the profile scene. openScene creates a ProfileModel, prepares the name, self-introduction
 * and friend request popups, and then fetches and draws the profile. closeScene clears thumbnails
 * and cached keys before sliding out. Each edit takes two steps: the popup's input field reports
 * its text through an action callback into a private field, and the CHANGE button later sends that
 * text to the server and redraws the view on success. The friend request path reads the
 * confirmation model prepared by ProfileModel and reloads the view after sending.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using Torrenia.Fc.Profile;
using Torrenia.Fc.SpriteCache;

public class Profile : MonoBehaviourBase
{

    [SerializeField]
    private PopupManager _objPopup = null;

    [SerializeField]
    private PopupManager _objPopupFriendConfirmation = null;

    [SerializeField]
    private SlideItem _objSlideItem = null;

    [SerializeField]
    private UserInfo _userInfo = null;

    [SerializeField]
    private GameObject _gameObjNameButton = null;

    [SerializeField]
    private GameObject _gameObjSelfIntroductionButton = null;

    [SerializeField]
    private GameObject _gameObjName = null;

    [SerializeField]
    private GameObject _gameObjNickname = null;

    [SerializeField]
    private Image _objCardImage = null;

    [SerializeField]
    private Image _limitBreakImage = null;

    [SerializeField]
    private Text _objName = null;

    [SerializeField]
    private Text _objCircleName = null;

    [SerializeField]
    private Text _objNickname = null;

    [SerializeField]
    private Text _objAlbum = null;

    [SerializeField]
    private Text _objFriend = null;

    [SerializeField]
    private Text _objPlayDates = null;

    [SerializeField]
    private Text _objSelfIntroduction1 = null;

    [SerializeField]
    private Text _objSelfIntroduction2 = null;

    [SerializeField]
    private ButtonEx friendApplyButton;
    
    /// <summary>
    /// Holds the latest text typed into the self-introduction field. It is set by
    /// changeSelfIntroduction(object), read by changeSelfIntroductionApi, and stays null until the
    /// field reports.
    /// </summary>
    private string _changeSelfIntroductionText;

    /// <summary>
    /// Holds the latest name typed into the name field, set by changeNameInputField and read by
    /// changeNameApi.
    /// </summary>
    private string _changeNameText;

    // データモデル
    private ProfileModel model;

    #region override methods

    /// <summary>
    /// The model must exist before InitializeView runs. The popups are configured before the first
    /// fetch, and the slide-in starts only after both coroutines have finished.
    /// </summary>
    public override IEnumerator openScene()
    {
        Torrenia.Fc.CommonObject.Instance._ThumbnailSpriteManager.initialize();

        // データモデルの初期化
        model = new ProfileModel();

        //イベントリスナー登録
        friendApplyButton.onClick.AddListener(() => OnClickFriendApplyButton());

        // メインメニューの表示
        SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);

        //各モーダルの初期化
        yield return StartCoroutine(initializationPopup());

        //サーバサイドからユーザーデータを受け取り表示
        yield return StartCoroutine(InitializeView());

        _objSlideItem.animetionInSide();
    }

    /// <summary>
    /// 閉じるアニメーション
    /// </summary>
    public override IEnumerator closeScene(SceneManager.Scenes nextScene)
    {
        Torrenia.Fc.CommonObject.Instance._ThumbnailSpriteManager.clear();
        // Removing the cached target id makes the next fetch send no mid. Unless something caches
        // an id again, that fetch ends with mid 0.
        RemoveCache(DefsCache.Profile.MID);
        RemoveCache(DefsCache.BackScene.BACK_SCENE);
        yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
    }

    private void RemoveCache(string key)
    {
        // remove is called only for keys that currently hold a value.
        if (Cache.getInstance().get(key) != null)
        {
            Cache.getInstance().remove(key);
        }
    }

    public override IEnumerator openAnimation()
    {
        _objSlideItem.animetionInSide();
        yield return true;
    }

    #endregion


    private string getSelfIntroduction(List<string> list, int index)
    {
        // Indexes past the end give an empty string, so a short self-introduction leaves later
        // lines blank instead of throwing.
        return index >= list.Count ? string.Empty : list[index];
    }

    /// <summary>
    /// 各項目表示処理
    /// </summary>
    private IEnumerator InitializeView()
    {
        // The fetch completes even when the request fails, so info is checked for null. After a
        // failed fetch, any earlier ProfileInfo is drawn again.
        yield return model.FetchProfileInfo().ToYieldInstruction();

        var info = model.ProfileInfo;
        if (info != null)
        {
            AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.CardDetail, info.CardAssetUrl);
            // The detail card bundle is loaded for this card before getCardDetailSprite asks for
            // its sprite.
            yield return StartCoroutine(Torrenia.Fc.CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardDetail, info.CardId));
            var sprite = CardAssetBundleManager.getCardDetailSprite(info.CardId);
            _objCardImage.sprite = sprite;
            _limitBreakImage.sprite = ThumbnailSpriteExpansionCache.getLimitBreakSprite(info.LimitBreakCnt, info.LimitMaxCnt);
            _objName.text = info.Nickname;
            _objFriend.text = info.FriendCnt + "人";
            // The first piece fills line one, and pieces two and three are joined into line two.
            // For example, a list of two pieces gives line two the second piece followed by an
            // empty string.
            var selfIntroductionTextArray = Common.StringRelation.substringAtCount(info.ProfileText, 17, 0);
            _objSelfIntroduction1.text = getSelfIntroduction(selfIntroductionTextArray, 0);
            _objSelfIntroduction2.text = getSelfIntroduction(selfIntroductionTextArray, 1) + getSelfIntroduction(selfIntroductionTextArray, 2);
            _objPlayDates.text = info.PlayDayCnt + "日";
            _objAlbum.text = info.BookRegCnt + DefsStr.ConceptName.ALBUM_COUNT_NAME;
            _objCircleName.text = info.GuildName;
            // FriendFlg is true only when the server sent friend_flg 1, so any other value allows
            // the friend button.
            UpdateButtonActive(!info.FriendFlg); 
        }          
    }

    /// <summary>
    /// 自分か判定
    /// </summary>
    private void UpdateButtonActive(bool isNotFriend)
    {
        // Both branches show the name and hide the nickname object. The branches differ only in
        // the edit buttons and the friend button, which appears only on another user's profile
        // whose FriendFlg is false.
        bool isMine = model.IsMineProfile();
        if (isMine)
        {
            _gameObjName.SetActive(true);
            _gameObjNickname.SetActive(false);
            _gameObjNameButton.SetActive(true);
            _gameObjSelfIntroductionButton.SetActive(true);
            friendApplyButton.gameObject.SetActive(false);
        }
        else
        {
            _gameObjName.SetActive(true);
            _gameObjNickname.SetActive(false);
            _gameObjNameButton.SetActive(false);
            _gameObjSelfIntroductionButton.SetActive(false);
            friendApplyButton.gameObject.SetActive(isNotFriend);
        }
    }


    /// <summary>
    /// ポップアップ初期化
    /// </summary>
    private IEnumerator initializationPopup()
    {
        //確認画面
        _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);
        // Both edit popups share one PopupManager under different keys. CANCEL only runs the close
        // animation, and CHANGE calls the method that sends the stored text.
        List<PopupButtonModel> buttonsConfirmation = new List<PopupButtonModel>()
        {
            new PopupButtonModel(DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion),
            new PopupButtonModel(DefsStr.PopupButtonText.CHANGE, DefsClient.CommonSpriteNames.BTN_ON, changeName)
        };

        // changeSelfIntroduction is used here as a button callback like changeName. Its overload
        // that takes an object is the one added to the input field's action list.
        List<PopupButtonModel> buttonsResult = new List<PopupButtonModel>()
        {
            new PopupButtonModel(DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion),
            new PopupButtonModel(DefsStr.PopupButtonText.CHANGE, DefsClient.CommonSpriteNames.BTN_ON, changeSelfIntroduction)
        };
        //確認画面にポップアップ設定
        _objPopup.setPopupButtonData(PopupManager.PopupKey.Confirmation, "名前変更", buttonsConfirmation);
        _objPopup.setPopupButtonData(PopupManager.PopupKey.ConfirmationSelfIntroduction, "自己紹介変更", buttonsResult);


        //フレンド申請確認画面ActiveをFalseにしない為別の記述
        _objPopupFriendConfirmation.createPopupViewPrefab(DefsClient.PopupPrefabPaths.PROFILE_FREND_CONFIRMATION);
        // OK runs RequestFriend, which closes this popup before sending the request.
        List<PopupButtonModel> popupButtonModel = new List<PopupButtonModel>()
        {
            new PopupButtonModel(DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, _objPopupFriendConfirmation.closeAnimetion),
            new PopupButtonModel(DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, RequestFriend)
        };
        //フレンド申請画面にポップアップ設定
        _objPopupFriendConfirmation.setPopupButtonData(PopupManager.PopupKey.Confirmation, "フレンド申請", popupButtonModel);
        yield return true;
    }

    /// <summary>
    /// ポップアップ開く
    /// </summary>
    public void openChangeNamePopup()
    {
        // Touch protection is switched on here and switched off again at the end of changeNameApi
        // or changeSelfIntroductionApi.
        _objPopup.setTouchProtection(true);
        StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.Confirmation, createNodeInfoListChangeNamePopup()));
    }

    private NodeInfoList createNodeInfoListChangeNamePopup()
    {
        // Builds one NodeInfo holding one name input field. The single dictionary carries the
        // action names to the field model, and changeNameInputField goes into the action list so
        // the field can report its text back.
        var actionNames = new List<string>() { "changeNameInputField" };
        var nodeInfoList = new NodeInfoList();
        var nodeInfoListNodeInfo = new List<NodeInfo>();
        List<Dictionary<string, object>> input_text_form = new List<Dictionary<string, object>> { new Dictionary<string, object> { { "action", actionNames } } };
        var nodeinfo = new NodeInfo();
        nodeinfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.NAME_INPUT_FIELD_VIEW;
        foreach (var t in input_text_form)
        {
            var p = new CreateNameInputFieldModel();
            p.DeSerialize(t);
            var nodeData = new NodeInfo.NodeData();
            nodeData._prfabName = DefsClient.NodeDataPrefabPaths.NAME_INPUT_FIELD;
            nodeData._data = p;
            nodeinfo._nodeDataList.Add(nodeData);
        }
        nodeInfoListNodeInfo.Add(nodeinfo);
        nodeInfoList._actionList.Add(changeNameInputField);
        nodeInfoList._nodeInfoList = nodeInfoListNodeInfo;

        return nodeInfoList;
    }

    /// <summary>
    /// ポップアップ開く
    /// </summary>
    public void openChangeSelfIntroduction()
    {
        _objPopup.setTouchProtection(true);
        StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.ConfirmationSelfIntroduction, createNodeInfoListChangeSelfIntroductionPopup()));
    }

    private NodeInfoList createNodeInfoListChangeSelfIntroductionPopup()
    {
        // Uses the same layout as the name popup, with the self-introduction view and field
        // prefabs and changeSelfIntroduction(object) as the reporting action.
        var actionNames = new List<string>() { "changeSelfIntroduction" };
        var nodeInfoList = new NodeInfoList();
        var nodeInfoListNodeInfo = new List<NodeInfo>();
        List<Dictionary<string, object>> input_text_form = new List<Dictionary<string, object>> { new Dictionary<string, object> { { "action", actionNames } } };
        var nodeinfo = new NodeInfo();
        nodeinfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.SELF_INTRODUCTION_INPUT_FIELD_VIEW;
        foreach (var t in input_text_form)
        {
            var p = new CreateSelfIntroductionInputFieldModel();
            p.DeSerialize(t);
            var nodeData = new NodeInfo.NodeData();
            nodeData._prfabName = DefsClient.NodeDataPrefabPaths.SELF_INTRODUCTION_INPUT_FIELD;
            nodeData._data = p;
            nodeinfo._nodeDataList.Add(nodeData);
        }
        nodeInfoListNodeInfo.Add(nodeinfo);

        nodeInfoList._actionList.Add(changeSelfIntroduction);
        nodeInfoList._nodeInfoList = nodeInfoListNodeInfo;
        return nodeInfoList;
    }

    /// <summary>
    /// 自己紹介変更
    /// </summary>
    private void changeSelfIntroduction(object self)
    {
        // Keeps the field's current text for a later CHANGE press. The cast expects the reporting
        // field to be a CreateSelfIntroductionInputField.
        var field = self as CreateSelfIntroductionInputField;
        _changeSelfIntroductionText = field._text;
    }

    /// <summary>
    /// 名前変更
    /// </summary>
    private void changeNameInputField(object self)
    {
        var field = self as CreateNameInputField;
        _changeNameText = field._text;
    }

    /// <summary>
    /// 自己紹介変更
    /// </summary>
    private void changeSelfIntroduction()
    {
        StartCoroutine(changeSelfIntroductionApi());
    }

    /// <summary>
    /// 自己紹介変更Api
    /// </summary>
    private IEnumerator changeSelfIntroductionApi()
    {
        //パラメーター設定
        Dictionary<string, object> param = new Dictionary<string, object>() {
            { "profile", WWW.EscapeURL(Common.StringRelation.convert(_changeSelfIntroductionText), System.Text.Encoding.GetEncoding("UTF-8")) }
        };

        // The text is passed through StringRelation.convert and URL-escaped as UTF-8 before
        // sending. The callback keeps the ApiResult so it can be checked once the request
        // coroutine has finished.
        ApiResult resultAccessCheck = null;
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_SET_USER_PROFILE, result =>
        {
            resultAccessCheck = result;
        }, param));

        // On success the whole profile is fetched and drawn again so the new text appears. In both
        // cases the popup closes and touch protection is released afterwards.
        if (resultAccessCheck._isSuccess)
        {
            yield return StartCoroutine(InitializeView());

        }

        _objPopup.closeAnimetion();
        _objPopup.setTouchProtection(false);
        yield return true;
    }

    private void changeName()
    {
        StartCoroutine(changeNameApi());
    }

    /// <summary>
    /// 名前変更APi
    /// </summary>
    private IEnumerator changeNameApi()
    {
        ApiResult resultAccessCheck = null;

        // exeUserNameApi sends the stored name and returns its ApiResult through the callback,
        // which is checked the same way as the self-introduction change.
        yield return StartCoroutine(_userInfo.exeUserNameApi(_changeNameText, reslut => {
            resultAccessCheck = reslut;
        }));

        if (resultAccessCheck._isSuccess)
        {

            yield return StartCoroutine(InitializeView());
        }

        _objPopup.closeAnimetion();
        _objPopup.setTouchProtection(false);
        yield return true;
    }

    public void RequestFriend()
    {
        // The confirmation popup closes at once, before the request completes.
        _objPopupFriendConfirmation.closeAnimetion();
        StartCoroutine(RequestFriendApi());
    }

    private IEnumerator RequestFriendApi()
    {
        //パラメーター設定
        Dictionary<string, object> param = new Dictionary<string, object>() {
            { "to_mid", model.Mid }
        };

        // No result callback is given here. Once the request finishes, InitializeView fetches
        // again so the friend button follows the new friend_flg.
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.REG_FRIEND, null, param));
        yield return InitializeView();
    }

    /// <summary>
    /// フレンド申請
    /// </summary>
    public void OnClickFriendApplyButton()
    {
        // Nothing opens on the user's own profile, or when the model has no confirmation data.
        // ProfileModel leaves that data null when the fetched mid is 0.
        if (model.IsMineProfile())
            return;

        // フレンド申請確認ポップアップ表示
        var popupView = _objPopupFriendConfirmation.GetComponentInChildren<ProfileFriendPopupView>();
        if (model.FriendConfirmationModel == null)
        {
            return;
        }
        // The view is filled from the model before the open animation starts.
        popupView.init(model.FriendConfirmationModel);
        StartCoroutine(_objPopupFriendConfirmation.openAnimetion(PopupManager.PopupKey.Confirmation, null));
    }
}
