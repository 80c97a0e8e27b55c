/*
 * Runs the home screen: openScene issues the boot API requests in turn, fills int-keyed sprite
 * dictionaries for banners, characters and backgrounds, and wires the side menu, popups and drag
 * control. Character images and backgrounds are keyed from 1, so the zero-based selection index
 * _nowSelectChara is offset by one when looked up, and its setter wraps out-of-range values. Drag
 * and tap delegates move the selection, swap the sprites and step through the current card's serif
 * keys. Notice popups are built by parsing server text into NodeInfo lists, and any button or
 * banner in them routes through changeScene by category string.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using TORVATRA.Games.Dxp;
using Torrenia.Fc;
using Torrenia.Fc.Gacha;
using Torrenia.Fc.Master;
using Torrenia.Fc.WebView;
using Torrenia.Fc.Home;
using Torrenia.Fc.FlappyCircus;

/// <summary>
/// MonoBehaviourBase scene whose openScene must finish before openAnimation, since the animation
/// step reads cache flags and relies on the popups initialised at the end of openScene.
/// </summary>
public class Home : MonoBehaviourBase
{
    /// <summary>
    /// Popup host for the notice list and notice detail views; both share the PopupKey.Notice
    /// button model.
    /// </summary>
    [SerializeField] private PopupManager _objPopup;
    /// <summary>
    /// Separate popup host configured with the SupporterInfo button model in
    /// initializePopupBySupporterInfo.
    /// </summary>
    [SerializeField] private PopupManager _objPopupSupporterInfo;
    [SerializeField] private GameObject _objBg;
    [SerializeField] private GameObject _objChara;
    [SerializeField] private GameObject _objBalloon;
    [SerializeField] private GameObject _objImgVoice;
    [SerializeField] private GameObject _objBanner;
    [SerializeField] private GameObject _objEventBanner;
    [SerializeField] private GameObject _objShopLink;
    [SerializeField] private UnityWebView _unityWebView;
    [SerializeField] private HomeCharaControlDrag _controlDrag;
    [SerializeField] private Animator _sideMenuAnimator;
    [SerializeField] private Text _cardNameText;
    [SerializeField] private SideMenuView _sideMenuView; //! < サイドメニュービュー
    /// <summary>
    /// Backing field for _nowSelectChara; write through that property so the wrap-around clamp is
    /// applied.
    /// </summary>
    private int _NowSelectChara;
    /// <summary>
    /// Recomputed on every get from the current index, so it follows swipes; returns null when the
    /// index is past the model list, which can happen because the index is clamped against
    /// _charaSpriteList, not against this list.
    /// </summary>
    public HomeBootInfoCharaModel _homeBootInfoCharaModel
    {
        get
        {
            // Example: three models and index 3 gives null; index 1 gives the second model.
            _HomeBootInfoCharaModel = (_nowSelectChara >= _homeBootInfoCharaModels.Count) ? null : _homeBootInfoCharaModels[_nowSelectChara];
            return _HomeBootInfoCharaModel;
        }
    }
    /// <summary>
    /// Holds only the last value computed by the property getter; read the property, not this
    /// field.
    /// </summary>
    private HomeBootInfoCharaModel _HomeBootInfoCharaModel;
    /// <summary>
    /// Serif index that changeChara resets to and changeCardSerif falls back to when a key is
    /// missing or empty.
    /// </summary>
    private int _serifListDefaultIndex;
    /// <summary>
    /// Next serif key to show; changeCardSerif casts it to Defs.CardVoiceKey and then increments
    /// it.
    /// </summary>
    private int _serifListIndex;
    /// <summary>
    /// Key chosen by the last changeCardSerif call; onClickPlayVoice plays the voice for this key,
    /// so a serif change must happen first.
    /// </summary>
    private Defs.CardVoiceKey _cardVoiceKey;
    /// <summary>
    /// Raw banner image bytes by banner key; the whole dictionary is also stored in Cache under
    /// "bannerimage" by loadingBanner.
    /// </summary>
    private Dictionary<int, byte[]> _bannerList = new Dictionary<int, byte[]>();
    /// <summary>
    /// Background sprites by character key starting at 1 (zero-based index + 1).
    /// </summary>
    private Dictionary<int, Sprite> _bgSpriteList = new Dictionary<int, Sprite>();
    /// <summary>
    /// Character sprites by key starting at 1; its Count is the range the selection setter clamps
    /// to and the count handed to the drag control.
    /// </summary>
    private Dictionary<int, Sprite> _charaSpriteList = new Dictionary<int, Sprite>();
    /// <summary>
    /// Banner sprites by banner key, shared by both banner rows through
    /// BannerObjectModel.DeSerialize and BannerManager.setBannerList.
    /// </summary>
    private Dictionary<int, Sprite> _bannerSpriteList = new Dictionary<int, Sprite>();
    /// <summary>
    /// Models for the main banner row, keyed by the model key assigned in createBannerModel.
    /// </summary>
    private Dictionary<int, BannerObjectModel> _bannerObjectList = new Dictionary<int, BannerObjectModel>();
    private Dictionary<int, BannerObjectModel> _eventBannerObjectList = new Dictionary<int, BannerObjectModel>();
    /// <summary>
    /// When non-empty, openAnimation opens this notice's detail directly instead of the notice
    /// list.
    /// </summary>
    private string _pickKey = string.Empty;
    /// <summary>
    /// Character models in the order of HOME_BOOT_INFO's list; the zero-based position matches
    /// _nowSelectChara.
    /// </summary>
    private List<HomeBootInfoCharaModel> _homeBootInfoCharaModels = new List<HomeBootInfoCharaModel>();

    /// <summary>
    /// Selection index that wraps around: setting it below 0 moves to the last character and above
    /// the last moves to the first.
    /// </summary>
    private int _nowSelectChara
    {
        get
        {
            return _NowSelectChara;
        }
        set
        {
            // Out of range means outside 0..Count-1 of _charaSpriteList.
            if (value < 0 || value > _charaSpriteList.Count - 1)
            {
                // Example with 3 sprites: -1 becomes 2, 3 becomes 0; with no sprites any value
                // becomes 0.
                value = (value >= 0 || _charaSpriteList.Count == 0) ? 0 : _charaSpriteList.Count - 1;
            }
            this._NowSelectChara = value;
        }
    }

    /// <summary>
    /// Runs the home-boot requests one after another: login, first-login campaign, banner list and
    /// event list. Each waits for the previous to finish. The banner and event lists become the
    /// two banner rows; each home character's image and background come from its asset bundles.
    /// </summary>
    public override IEnumerator openScene()
    {
        // When the account was restored, a cache flag is set so a later screen shows the
        // multiple-device list dialog.
        if (UserInfo._isRestore)
        {
            // Set before the login request so the flag is in place whatever the login result.
            Cache.getInstance().set("isMultipleDeviceListDialog", true);
        }

        // 一日一回のイベント達成完了やログイン通知を出す
        ApiResult result = null;
        // Each request is yielded, so the next starts only after the previous callback has stored
        // its result.
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.POST_LOGIN, (ApiResult _result) =>
        {
            result = _result;
        }));

        // 初回起動キャンペーン
        ApiResult resultInitialiCampaign = null;
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_FIRST_LOGIN_BONUS_CAMPAIGN, (ApiResult _result) =>
        {
            resultInitialiCampaign = _result;
        }));

        // ホーム画面のバナーリスト
        ApiResult resultBannerList = null;
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_HOME_BANNER_LIST, (ApiResult _result) =>
        {
            resultBannerList = _result;
        }));

        // 開催中のイベントリスト
        ApiResult resultEventList = null;
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_EVENT_LIST, (ApiResult _result) =>
        {
            resultEventList = _result;
        }));

        // 画像リストを初期化
        yield return StartCoroutine(initializeImageList());

        // バナーとイベントバナー
        yield return StartCoroutine(createBannerModel(resultBannerList._data.GetListJsonDicForKey(DefsJsonKey.GetBannerList.BANNER_LIST), _bannerObjectList.Add, () => _objBanner.SetActive(false)));
        // The main banner row gets its models plus the shared banner sprite dictionary once
        // createBannerModel has finished loading each banner texture.
        _objBanner.GetComponent<BannerManager>().setBannerList(_bannerObjectList, _bannerSpriteList);
        // An empty or missing event list hides the event banner row instead of adding models.
        yield return StartCoroutine(createBannerModel(resultEventList._data.GetListJsonDicForKey(DefsJsonKey.GetBannerList.BANNER_EVENT_LIST), _eventBannerObjectList.Add, () => _objEventBanner.SetActive(false)));
        _objEventBanner.GetComponent<BannerManager>().setBannerList(_eventBannerObjectList, _bannerSpriteList);

        // Cleared so a repeated openScene does not append the characters a second time.
        _homeBootInfoCharaModels.Clear();

        // HOME_BOOT_INFO must already be in Cache as a HomeBootInfoModel; the cast yields null
        // otherwise.
        HomeBootInfoModel homeBootInfoModel = Cache.getInstance().get(DefsCache.Common.HOME_BOOT_INFO) as HomeBootInfoModel;

        // Zero-based position of the character being loaded; the sprite keys use charaCount + 1.
        int charaCount = 0;

        foreach (HomeBootInfoCharaModel homeBootInfoCharaModel in homeBootInfoModel._homeCharaList)
        {
            _homeBootInfoCharaModels.Add(homeBootInfoCharaModel);
            // キャラと背景の画像(キーは1から)
            yield return StartCoroutine(AssetBundleManager.loadAssetBundle(homeBootInfoCharaModel._cardAssetUrl, (AssetBundle bundle) => setCharaSpriteList(getHomeAssetBundleSpirte(bundle), charaCount + 1)));
            yield return StartCoroutine(AssetBundleManager.loadAssetBundle(homeBootInfoCharaModel._cardBgAssetUrl, (AssetBundle bundle) => setBgSpriteList(getHomeAssetBundleSpirte(bundle), charaCount + 1)));

            // The setter clamps against the sprites loaded so far, so the selection lands on this
            // character only when its sprite was added; otherwise it wraps to 0.
            if (homeBootInfoModel._selectedCharaId == homeBootInfoCharaModel._cardId)
            {
                _nowSelectChara = charaCount;
                // Only the name label is set here; the character and background images are set by
                // changeChara.
                _cardNameText.text = homeBootInfoCharaModel._cardName;
            }
            charaCount++;
        }

        // SDキャラ
        yield return StartCoroutine(setShopLink(homeBootInfoModel._homeShopLink));

        // Gives the drag control the number of characters with a loaded sprite, which may differ
        // from the model count.
        _controlDrag.setCharaCount(_charaSpriteList.Count);
        // Order is left swipe, right swipe, tap; both swipes also refresh the serif.
        _controlDrag.setDelegate(changeCharacterLeftAndSerif, changeCharacterRightAndSerif, changeCardSerifClick);

        // 共通ポップアップを作成
        initializePopup();

        // おしらせ画面ボタンアクション設定
        SetNoticeAction();

        // 開始した関数が処理されるのを待つ
        yield return new WaitForEndOfFrame();

        // Yielding true marks the end of the scene's open step after the frame has been drawn.
        yield return true;
    }

    /// <summary>
    /// Dictionary.Add throws if the key is already present, so each character key may be added only
    /// once.
    /// </summary>
    private void setCharaSpriteList(Sprite sprite, int index)
    {
        this._charaSpriteList.Add(index, sprite);
    }

    private void setBgSpriteList(Sprite sprite, int index)
    {
        this._bgSpriteList.Add(index, sprite);
    }

    /// <summary>
    /// Loads every asset in the bundle as a Sprite and keeps the last result, so a bundle is
    /// expected to hold a single sprite; returns null for a null bundle.
    /// </summary>
    private Sprite getHomeAssetBundleSpirte(AssetBundle bundle)
    {
        Sprite sprite = null;
        if (bundle != null)
        {
            foreach (string name in bundle.GetAllAssetNames())
            {
                sprite = bundle.LoadAsset<Sprite>(name);
            }
            // Unload(false) releases the bundle but keeps the loaded sprite usable.
            bundle.Unload(false);
        }
        return sprite;
    }

    /// <summary>
    /// Connects the side menu buttons to the notice popup and to the Present, Friend and Mission
    /// scenes.
    /// </summary>
    private void SetNoticeAction()
    {
        _sideMenuView.SetInfoButtonAction(openNoticePopup);
        _sideMenuView.SetPresentButtonAction(changeScenePresent);
        _sideMenuView.SetFriendButtonAction(changeSceneFriend);
        _sideMenuView.SetMissionButtonAction(changeSceneMission);
    }

    /// <summary>
    /// Stores downloaded banner bytes under key, builds a sprite from them and republishes the byte
    /// dictionary to Cache.
    /// </summary>
    public void loadingBanner(byte[] www, int key)
    {
        // Add throws on a key already stored, so each banner key can be loaded only once.
        this._bannerList.Add(key, www);
        // The starting size is replaced by LoadImage with the image's own size, so the sprite
        // rectangle below uses the real width and height.
        Texture2D texture = new Texture2D(1334, 750);
        texture.LoadImage(this._bannerList[key]);

        // Pivot Vector2.zero puts the sprite's origin at its bottom-left corner.
        this._bannerSpriteList.Add(key, Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero));
        // Stores the same dictionary instance, so later additions are visible through the cache.
        Cache.getInstance().set("bannerimage", this._bannerList);
    }

    /// <summary>
    /// Slides the side menu and main menu in, then shows the notice popup on the first home visit
    /// while IS_HOME_NOTICE is false.
    /// </summary>
    public override IEnumerator openAnimation()
    {
        // AddTo(this) ties the subscription to this component so it ends when the object is
        // destroyed.
        _sideMenuView.PlayAnimation().Subscribe().AddTo(this);

        SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu();

        // IS_HOME_NOTICE must hold a bool in Cache; unboxing a missing value throws.
        bool isHomeNotice = (bool)Cache.getInstance().get(DefsCache.Home.IS_HOME_NOTICE);

        if (!isHomeNotice)
        {
            isHomeNotice = true;
            // The flag is stored before the request starts, so the popup is not opened again on
            // the next visit even if the request fails.
            Cache.getInstance().set(DefsCache.Home.IS_HOME_NOTICE, isHomeNotice);

            if (string.Empty != _pickKey)
            {
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("key", _pickKey);
                // Opens the detail for _pickKey directly; the coroutine is not awaited, so the
                // animation step finishes at once.
                StartCoroutine(noticeDetailApi(param));

            }
            else
            {
                openNoticePopup();
            }
        }

        yield return true;
    }

    /// <summary>
    /// Starts every image loader as a parallel coroutine, then waits for them one by one; only the
    /// banner loader is started now.
    /// </summary>
    private IEnumerator initializeImageList()
    {
        List<Coroutine> loadList = new List<Coroutine>();

        // バナー
        loadList.Add(StartCoroutine(initializeBannerList()));

        // ロードが完了するまで待つ
        foreach (Coroutine method in loadList)
        {
            // Yielding a Coroutine waits until it ends, so the loop finishes when the slowest
            // loader does.
            yield return method;
        }

        yield return true;
    }

    /// <summary>
    /// Rebuilds sprites from any banner bytes already held. A key already in _bannerSpriteList has
    /// its sprite replaced.
    /// </summary>
    private IEnumerator initializeBannerList()
    {
        // Each stored banner gets a fresh sprite; an empty dictionary leaves the sprite list
        // unchanged.
        if (this._bannerList != null)
        {
            foreach (KeyValuePair<int, byte[]> pair in this._bannerList)
            {
                Texture2D texture = new Texture2D(1334, 750);
                // LoadImage resizes the texture to the decoded image, as in loadingBanner.
                texture.LoadImage(pair.Value);

                // Indexer assignment replaces an existing sprite instead of throwing like Add.
                this._bannerSpriteList[pair.Key] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            }
        }

        yield return true;
    }

    /// <summary>
    /// Parameterless form for the side menu info button; it blocks touches until the notice request
    /// finishes or fails.
    /// </summary>
    public void openNoticePopup()
    {
        _objPopup.setTouchProtection(true);

        // 共通ポップアップを作成
        StartCoroutine(noticeApi());
    }

    /// <summary>
    /// Overload with an object sender so it can be placed in a popup action list, which passes the
    /// node that fired it.
    /// </summary>
    public void openNoticePopup(object self)
    {
        _objPopup.setTouchProtection(true);

        // 共通ポップアップを作成
        StartCoroutine(noticeApi());
    }

    /// <summary>
    /// Opens the detail of the notice banner that was tapped; self must be a CreateBanner,
    /// otherwise reading its key throws.
    /// </summary>
    public void openNoticeDetail(object self)
    {
        _objPopup.setTouchProtection(true);
        // The as cast gives null for any other type, which fails on the next access.
        CreateBanner createBanner = self as CreateBanner;

        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("key", createBanner._key);
        StartCoroutine(noticeDetailApi(param));

        // Updates the side menu info badge from the tapped banner's unread flag.
        _sideMenuView.SetInfoBadgeText(createBanner._isUnread);
    }

    /// <summary>
    /// Popup button handlers unpack the category and detail id from the sending node and hand them
    /// to changeScene.
    /// </summary>
    public void changeScenePopupButton(object self)
    {
        CreateNoticeDetailButton createButton = self as CreateNoticeDetailButton;
        changeScene(createButton._category, createButton._detailId);
    }

    public void changeScenePopupTextButton(object self)
    {
        CreateNoticeDetailTextButton createNoticeDetailTextButton = self as CreateNoticeDetailTextButton;
        changeScene(createNoticeDetailTextButton._category, createNoticeDetailTextButton._detailId);
    }

    public void changeScenePopupImageButton(object self)
    {
        CreateNoticeDetailImageButton createNoticeDetailImageButton = self as CreateNoticeDetailImageButton;
        changeScene(createNoticeDetailImageButton._category, createNoticeDetailImageButton._detailId);
    }

    /// <summary>
    /// Banner row handler; createBannerModel installs it as each banner's action.
    /// </summary>
    public void changeSceneBanner(object self)
    {
        BannerObject bannerObject = self as BannerObject;
        changeScene(bannerObject._category, bannerObject._detailId);
    }

    /// <summary>
    /// Maps a server-sent category to a scene push or an in-place action; detailId's meaning
    /// depends on the category, and an unknown category does nothing.
    /// </summary>
    public void changeScene(string category, int detailId)
    {
        // Matching is exact and case-sensitive, so category strings must match these labels
        // character for character.
        switch (category)
        {
            case "Gacha":
                {
                    // The selected gacha group is set through a new GachaCache before the detail
                    // scene is pushed.
                    GachaCache cache = new GachaCache();
                    cache.setSelectGachaGroupId(detailId);
                    SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.GachaDetail);
                    break;
                }
            case "Quest":
                Cache.getInstance().set(DefsCache.Quest.START_QUEST_VIEW, detailId);
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Quest);
                break;

            case "Shop":
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Shop);
                break;
            case "UserBattle":
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.UserBattle);
                break;
            case "EventTop":
                Cache.getInstance().set(DefsCache.EventTop.EVENT_ID, detailId);
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.AccumulatedPointsEventTop);
                break;

            case "CommunicationEventTop":
                Cache.getInstance().set(DefsCache.CommunicationEvent.EVENT_ID, detailId);
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CommunicationTop);
                break;

            case "RivalRemuneration":
                Cache.getInstance().set(DefsCache.RivalHistory.IS_REMUNERATION, (int)DefsRivalBattle.Remuneration.Remuneration);
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.RivalHistory);
                break;
            case "RivalHistory":
                Cache.getInstance().set(DefsCache.RivalHistory.IS_REMUNERATION, (int)DefsRivalBattle.Remuneration.Not);
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.RivalHistory);
                break;
            // Opens a notice detail in the current popup instead of changing scenes.
            case "OpenNotice":
                _objPopup.setTouchProtection(true);

                Dictionary<string, object> param = new Dictionary<string, object>();
                // The key is the id zero-padded to six digits, for example 42 becomes
                // "info_000042".
                param.Add("key", "info_" + detailId.ToString("000000"));
                StartCoroutine(noticeDetailApi(param));
                break;

            // Opens an embedded web page whose URL carries the encrypted user id.
            case "WebView":
                string uid = UserInfo.getUserId().ToString();
                // The plain user id is never put into the URL; only the CryptAES output is.
                string uidCrypto = CryptAES.getEncryptString(uid);
                string url = CreateWebviewUrl(uidCrypto);

                _unityWebView.create(url);
                break;

            case "TorvatraOfferWall":
                DxpService.GetInstance().OpenOfferWallDialog();
                break;

            case "Collaboration":
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CollaborationEventTop);
                break;
            case "OpenURL":
                Application.OpenURL(Defs.OPEN_URL);
                break;

            case "Flappy":
                // The Flappy event id goes into CacheInstance, not into the shared Cache used by
                // the other cases.
                CacheInstance.eventId = detailId;
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.FlappyEventTop);
                break;
            case "ExchangeShop":
                Cache.getInstance().set(DefsCache.ExchangeShop.SHOP_ID, detailId);
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.ExchangeShop);
                break;

            case "ScenarioTop":
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.ScenarioTop);
                break;
            case "CardDeck":
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardDeck);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Side menu and shop button handlers push a scene without parameters.
    /// </summary>
    public void changeScenePresent()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Present);
    }

    public void changeSceneMission()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Mission);
    }

    public void changeSceneFriend()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Friend);
    }

    public void changeSceneShop()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Shop);
    }

    /// <summary>
    /// Shows the background, character sprite and name for the current selection and restarts the
    /// serif sequence at its default index.
    /// </summary>
    public void changeChara()
    {
        // Sprite keys start at 1, so index 0 maps to key 1.
        int charaKey = _nowSelectChara + 1;
        // Reset here so a new character starts its serifs from the default.
        this._serifListIndex = _serifListDefaultIndex;

        // A missing key leaves the previous image in place instead of clearing it.
        if (_bgSpriteList.ContainsKey(charaKey))
        {
            _objBg.GetComponent<Image>().sprite = _bgSpriteList[(charaKey)];
        }

        // キャラを変更
        if (_charaSpriteList.ContainsKey(charaKey))
        {
            _objChara.GetComponent<Image>().sprite = _charaSpriteList[charaKey];
        }

        // キャラ名を更新
        if (_homeBootInfoCharaModel != null)
        {
            this._cardNameText.text = _homeBootInfoCharaModel._cardName;
        }
    }

    /// <summary>
    /// Left swipe: the setter wraps index 0 to the last character, then the sprites, name and serif
    /// are refreshed in that order.
    /// </summary>
    private void changeCharacterLeftAndSerif()
    {
        // With 3 characters, going left from 0 gives -1, which the setter turns into 2.
        _nowSelectChara--;
        changeChara();
        changeCardSerifClick();
    }

    /// <summary>
    /// Right swipe: going past the last character wraps to 0.
    /// </summary>
    private void changeCharacterRightAndSerif()
    {
        _nowSelectChara++;
        changeChara();
        changeCardSerifClick();
    }

    /// <summary>
    /// Must run before any popup is opened, because the button model lists are registered here.
    /// </summary>
    private void initializePopup()
    {
        initializePopupByNotice();
        initializePopupBySupporterInfo();
    }

    /// <summary>
    /// Names are passed as strings to setModel and openAnimetion, linking a button set to the popup
    /// that uses it.
    /// </summary>
    private enum PopupKey
    {
        Notice,
        SupporterInfo
    }

    /// <summary>
    /// Loads the notice detail prefab into the notice popup host and registers a single close
    /// button under the Notice key.
    /// </summary>
    private void initializePopupByNotice()
    {
        // ポップアップのプレハブを生成
        _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.NOTICE_DETAIL);

        // The close button's callback closes the notice popup with its animation.
        List<PopupButtonModel> modelOkClose = new List<PopupButtonModel>();
        modelOkClose.Add(new PopupButtonModel(DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion));

        PopupButtonModelList yesNo = new PopupButtonModelList();
        yesNo.setModel(PopupKey.Notice.ToString(), "お知らせ", modelOkClose, null);

        List<PopupButtonModelList> dataList = new List<PopupButtonModelList>();
        dataList.Add(yesNo);

        _objPopup.setButtonModelList(dataList);
    }

    /// <summary>
    /// Same setup as the notice popup, using the small view prefab and a title built from the gacha
    /// point concept name.
    /// </summary>
    private void initializePopupBySupporterInfo()
    {
        _objPopupSupporterInfo.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);

        List<PopupButtonModel> modelOkClose = new List<PopupButtonModel>();
        modelOkClose.Add(new PopupButtonModel(DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, _objPopupSupporterInfo.closeAnimetion));

        PopupButtonModelList yesNo = new PopupButtonModelList();
        yesNo.setModel(PopupKey.SupporterInfo.ToString(), "獲得" + DefsStr.ConceptName.GACHA_POINT, modelOkClose, null);

        List<PopupButtonModelList> dataList = new List<PopupButtonModelList>();
        dataList.Add(yesNo);

        _objPopupSupporterInfo.setButtonModelList(dataList);
    }

    /// <summary>
    /// おしらせ詳細の情報を取得する(一括)
    /// </summary>
    /// <returns>The detail.</returns>
    IEnumerator noticeDetailApi(Dictionary<string, object> param)
    {
        // Fetches one notice by the "key" in param and builds the popup content by parsing its
        // detail text line by line.
        ApiResult result = null;
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_INFO_DETAIL, (ApiResult _result) =>
        {
            result = _result;
        }, param));

        // On failure the popup is not opened and touch protection is released in the else branch.
        if (result._isSuccess)
        {
            NodeInfoList result1 = new NodeInfoList();

            // The detail text is read from the "detail" field inside the DESCRIPTION object.
            string infoDetail = JsonObject.GetStringForKey(result._data[DefsJsonKey.InformationDetail.DESCRIPTION] as Dictionary<string, object>, "detail");
            // Each <br> variant, with or without a following line break, separates one command
            // line; empty lines can result and are skipped after flushing any pending text.
            string[] textCommandStr = infoDetail.Split(new string[] { "<br>\r\n", "<br>\r", "<br>\n", "<br>" }, System.StringSplitOptions.None);

            // Pending text node; consecutive text lines are gathered into it as one block.
            NodeInfo nodeInfo = null;

            // foreach holds the original array, so reassigning textCommandStr in the image_button
            // branch does not change which lines are visited.
            foreach (string textCommand in textCommandStr)
            {
                // Any line that is not a text command ends the current text block first, so it
                // appears in order before the new node.
                if ((textCommand.StartsWith("text:") || textCommand.StartsWith("left_text:") ||
                    textCommand.StartsWith("right_text:") || textCommand.StartsWith("center_text:")) == false)
                {
                    // Example: "text:A", "center_text:B", "headline:C" gives one text node with A
                    // and B, then the headline.
                    if (nodeInfo != null)
                    {
                        result1._nodeInfoList.Add(nodeInfo);
                        nodeInfo = null;
                    }
                }

                // Prefixes include their colon, so "text_button:" is not taken for "text:" and
                // "image_button:" is not taken for "image:".
                if (textCommand.StartsWith("headline:"))
                {
                    result1._nodeInfoList.Add(createPopupHeadline(textCommand));
                }
                else if (textCommand.StartsWith("text:"))
                {
                    // A text line following another joins the same node as extra data; the first
                    // one opens a new node.
                    if (nodeInfo != null)
                    {
                        nodeInfo._nodeDataList.Add(createPopupTextOnly(textCommand, "text:"));
                    }
                    else
                    {
                        nodeInfo = createPopupText(textCommand, "text:");
                    }
                }
                else if (textCommand.StartsWith("left_text:"))
                {
                    if (nodeInfo != null)
                    {
                        nodeInfo._nodeDataList.Add(createPopupTextOnly(textCommand, "left_text:"));
                    }
                    else
                    {
                        nodeInfo = createPopupText(textCommand, "left_text:");
                    }
                }
                else if (textCommand.StartsWith("right_text:"))
                {
                    if (nodeInfo != null)
                    {
                        nodeInfo._nodeDataList.Add(createPopupTextOnly(textCommand, "right_text:"));
                    }
                    else
                    {
                        nodeInfo = createPopupText(textCommand, "right_text:");
                    }
                }
                else if (textCommand.StartsWith("center_text:"))
                {
                    if (nodeInfo != null)
                    {
                        nodeInfo._nodeDataList.Add(createPopupTextOnly(textCommand, "center_text:"));
                    }
                    else
                    {
                        nodeInfo = createPopupText(textCommand, "center_text:");
                    }
                }
                else if (textCommand.StartsWith("image_button:"))
                {
                    // Format is image_button:id:category:scheme:rest with optional
                    // :dimension:number; the URL itself holds one colon and so spans parts 3 and
                    // 4.
                    textCommandStr = textCommand.Split(new string[] { ":" }, System.StringSplitOptions.None);

                    // Rebuilds a command in the image: form so createPopupImage can split it the
                    // same way, for example "image_button:<scheme>:<rest>".
                    string imageUrl = textCommandStr[0] + ":" + textCommandStr[3] + ":" + textCommandStr[4];

                    // Seven parts means a size was given; parts 5 and 6 are appended so
                    // createPopupImage sees five parts and applies the size.
                    if (textCommandStr.Length == 7)
                    {
                        string heightOrWidth = textCommandStr[3] + ":" + textCommandStr[4] + ":" + textCommandStr[5] + ":" + textCommandStr[6];
                        imageUrl = textCommandStr[0] + ":" + heightOrWidth;
                    }

                    NodeInfo nodeInfoIimage = new NodeInfo();
                    // The image is loaded before the button node is added, so popup order follows
                    // the text order.
                    yield return StartCoroutine(createPopupImage(imageUrl, (NodeInfo info) =>
                    {
                        nodeInfoIimage = info;
                    }));

                    // createPopupImageButton parses the original command itself, including the URL
                    // and optional size.
                    result1._nodeInfoList.Add(createPopupImageButton(textCommand));
                }
                else if (textCommand.StartsWith("text_button:"))
                {
                    // Both text_button: and button: lines share createPopupButton, which picks its
                    // prefab and action from the prefix.
                    result1._nodeInfoList.Add(createPopupButton(textCommand));
                }
                else if (textCommand.StartsWith("button:"))
                {
                    result1._nodeInfoList.Add(createPopupButton(textCommand));
                }
                else if (textCommand.StartsWith("image:"))
                {
                    // Image nodes wait for the texture load, so each image delays the lines after
                    // it.
                    NodeInfo nodeInfoIimage = new NodeInfo();
                    yield return StartCoroutine(createPopupImage(textCommand, (NodeInfo info) =>
                    {
                        nodeInfoIimage = info;
                    }));
                    result1._nodeInfoList.Add(nodeInfoIimage);
                }
            }

            // Flushes a text block that runs to the end of the detail.
            if (nodeInfo != null)
            {
                result1._nodeInfoList.Add(nodeInfo);
            }

            // These handlers are passed with the list; their names match the action strings set by
            // the headline and button nodes.
            result1._actionList.Add(openNoticePopup);
            result1._actionList.Add(changeScenePopupButton);
            result1._actionList.Add(changeScenePopupImageButton);
            result1._actionList.Add(changeScenePopupTextButton);

            // The third argument is passed as true to the popup's opening animation; touch
            // protection stays on from the caller.
            StartCoroutine(_objPopup.openAnimetion(PopupKey.Notice.ToString(), result1, true));
        }
        else
        {
            // Releases the touch lock that the caller set before starting the request.
            _objPopup.setTouchProtection(false);
        }
    }

    /// <summary>
    /// サポーター情報ポップアップ作成
    /// </summary>
    /// <param name="text">Text.</param>
    private NodeInfoList createNodeInfoListSupporterInfoPopup(string text)
    {
        // Splits on real line breaks and on the two-character sequence backslash-n, giving one
        // centred text node per line.
        string[] textCommandStr = text.Split(new string[] { "\r\n", "\r", "\n", "\\n" }, System.StringSplitOptions.None);

        NodeInfoList result = new NodeInfoList();

        foreach (string textCommand in textCommandStr)
        {
            CreateTextModel model = new CreateTextModel();
            // CreateText.createPopupText builds the model data with centre alignment for each
            // line.
            model.DeSerialize(CreateText.createPopupText(textCommand, Defs.ALIGNMENT_CENTER));

            NodeInfo.NodeData nodeDate = new NodeInfo.NodeData();
            nodeDate._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
            nodeDate._data = model;

            NodeInfo prfabInfo = new NodeInfo();
            prfabInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
            prfabInfo._nodeDataList.Add(nodeDate);

            result._nodeInfoList.Add(prfabInfo);
        }

        return result;
    }

    /// <summary>
    /// Builds a headline node from the text after "headline:"; its action name openNoticePopup
    /// matches a handler registered by noticeDetailApi.
    /// </summary>
    private NodeInfo createPopupHeadline(string text)
    {
        List<string> actionList = new List<string>()
        {
            "openNoticePopup"
        };

        NodeInfo prfabInfo = new NodeInfo();
        prfabInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.NOTICE_DETAIL_HEADLINE_VIEW;

        Dictionary<string, object> jsonObj = new Dictionary<string, object>();
        // Example: "headline:Update" becomes the title "Update".
        jsonObj.Add("title", text.Substring("headline:".Length));
        jsonObj.Add("action", actionList);

        CreateNoticeDetailHeadlineModel model = new CreateNoticeDetailHeadlineModel();
        model.DeSerialize(jsonObj);

        NodeInfo.NodeData nodeDate = new NodeInfo.NodeData();
        nodeDate._prfabName = DefsClient.NodeDataPrefabPaths.NOTICE_DETAIL_HEADLINE;
        nodeDate._data = model;

        prfabInfo._nodeDataList.Add(nodeDate);

        return prfabInfo;
    }

    /// <summary>
    /// url has the form prefix:scheme:rest with optional :dimension:number; the image is loaded
    /// from scheme:rest and callback gets the finished node after the load.
    /// </summary>
    private IEnumerator createPopupImage(string url, System.Action<NodeInfo> callback)
    {
        Texture2D tex = null;

        // Splitting on every colon assumes the URL contains exactly one colon, as the indexes
        // below require.
        string[] textCommandStr = url.Split(new string[] { ":" }, System.StringSplitOptions.None);
        // Parts 1 and 2 rejoin the URL that the split cut at its single colon.
        string imageurl = textCommandStr[1] + ":" + textCommandStr[2];

        // Waits for the texture load; tex stays null if the loader never calls back.
        yield return StartCoroutine(ResourceManager.loadTexture(imageurl, (Texture2D _tex) => { tex = _tex; }));

        NodeInfo prfabInfo = new NodeInfo();
        prfabInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.NOTICE_IMAGE_VIEW;

        Dictionary<string, object> jsonObj = new Dictionary<string, object>();
        jsonObj.Add("image", tex);

        CreateNoticeImageNodeModel model = new CreateNoticeImageNodeModel();

        // Only exactly five parts carry a size; three parts use the image as loaded.
        if (textCommandStr.Length == 5)
        {
            int lenNumber = -1;
            // TryParse leaves 0 when the text is not a number, so an unparsable size is handled
            // like an explicit 0.
            bool proved = int.TryParse(textCommandStr[4], out lenNumber);
            // Both 0 and unparsable values become -1, for example "height:abc" gives -1.
            if (lenNumber == 0)
            {
                lenNumber = -1;
            }

            model.setHeightorWidth(textCommandStr[3], lenNumber);
        }

        // The size is set before DeSerialize supplies the texture.
        model.DeSerialize(jsonObj);

        NodeInfo.NodeData nodeDate = new NodeInfo.NodeData();
        nodeDate._prfabName = DefsClient.NodeDataPrefabPaths.NOTICE_IMAGE_NODE;
        nodeDate._data = model;

        prfabInfo._nodeDataList.Add(nodeDate);

        // The node goes out through the callback because a coroutine cannot return a value.
        callback(prfabInfo);

        yield return true;
    }

    /// <summary>
    /// Format is button:id:category:label or text_button:id:category:label; the prefix picks the
    /// view prefab, node prefab and handler name.
    /// </summary>
    private NodeInfo createPopupButton(string text)
    {
        List<string> actionList = new List<string>();
        NodeInfo prfabInfo = new NodeInfo();

        // Callers pass only these two prefixes; any other would leave both prefab names unset.
        if (text.StartsWith("button:"))
        {
            prfabInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_BUTTON_VIEW;
            actionList.Add("changeScenePopupButton");
        }
        else if (text.StartsWith("text_button:"))
        {
            prfabInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXTBUTTON_VIEW;
            actionList.Add("changeScenePopupTextButton");
        }

        // Only parts 1 to 3 are read, so text after a further colon in the label is dropped.
        string[] textCommandStr = text.Split(new string[] { ":" }, System.StringSplitOptions.None);

        Dictionary<string, object> jsonObj = new Dictionary<string, object>();
        // Example: "button:12:Quest:Go" gives text "Go", category "Quest" and detail id 12.
        jsonObj.Add("text", textCommandStr[3]);
        jsonObj.Add("category", textCommandStr[2]);
        // int.Parse throws FormatException when the id is not an integer, which ends the calling
        // coroutine.
        jsonObj.Add("detail_id", int.Parse(textCommandStr[1]));
        jsonObj.Add("action", actionList);

        CreateNoticeDetailButtonModel model = new CreateNoticeDetailButtonModel();
        model.DeSerialize(jsonObj);

        NodeInfo.NodeData nodeDate = new NodeInfo.NodeData();
        // The node prefab must match the view prefab chosen above for the same prefix.
        if (text.StartsWith("button:"))
        {
            nodeDate._prfabName = DefsClient.NodeDataPrefabPaths.NOTICE_DETAIL_BUTTON;
        }
        else if (text.StartsWith("text_button:"))
        {
            nodeDate._prfabName = DefsClient.NodeDataPrefabPaths.NOTICE_DETAIL_TEXTBUTTON;
        }

        nodeDate._data = model;

        prfabInfo._nodeDataList.Add(nodeDate);

        return prfabInfo;
    }

    /// <summary>
    /// Builds an image button from image_button:id:category:scheme:rest[:dimension:number]; it has
    /// no label and routes through changeScenePopupImageButton.
    /// </summary>
    private NodeInfo createPopupImageButton(string text)
    {
        List<string> actionList = new List<string>();
        NodeInfo prfabInfo = new NodeInfo();

        if (text.StartsWith("image_button:"))
        {
            prfabInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_IMAGEBUTTON_VIEW;
            actionList.Add("changeScenePopupImageButton");
        }

        // Uses the same part indexes as the image_button branch of noticeDetailApi.
        string[] textCommandStr = text.Split(new string[] { ":" }, System.StringSplitOptions.None);

        Dictionary<string, object> jsonObj = new Dictionary<string, object>();
        // Image buttons show no text, so the label is an empty string.
        jsonObj.Add("text", string.Empty);
        jsonObj.Add("category", textCommandStr[2]);
        jsonObj.Add("detail_id", int.Parse(textCommandStr[1]));
        jsonObj.Add("action", actionList);

        CreateNoticeDetailButtonModel model = new CreateNoticeDetailButtonModel();
        model.DeSerialize(jsonObj);

        NodeInfo.NodeData nodeDate = new NodeInfo.NodeData();

        if (text.StartsWith("image_button:"))
        {
            // Parts 3 and 4 rejoin the image URL that was split at its colon.
            model.setImageUrl(textCommandStr[3] + ":" + textCommandStr[4]);

            // Seven parts means a size was given, read from parts 5 and 6.
            if (textCommandStr.Length == 7)
            {
                int lenNumber = -1;
                // As in createPopupImage, a non-numeric or 0 size becomes -1.
                bool proved = int.TryParse(textCommandStr[6], out lenNumber);
                if (lenNumber == 0)
                {
                    lenNumber = -1;
                }

                model.setHeightorWidth(textCommandStr[5], lenNumber);
            }

            // Set only for the image_button prefix, the only one callers pass.
            nodeDate._prfabName = DefsClient.NodeDataPrefabPaths.NOTICE_DETAIL_IMAGEBUTTON;
        }

        nodeDate._data = model;

        prfabInfo._nodeDataList.Add(nodeDate);

        return prfabInfo;
    }

    /// <summary>
    /// Starts a new text block node; alignment is the full command prefix such as "left_text:",
    /// which is also stripped from the text.
    /// </summary>
    private NodeInfo createPopupText(string text, string alignment)
    {
        NodeInfo prfabInfo = new NodeInfo();
        prfabInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.NOTICE_TEXT_VIEW;

        Dictionary<string, object> jsonObj = new Dictionary<string, object>();
        // Example: "left_text:Hello" gives text "Hello" with alignment "left_text:".
        jsonObj.Add("text", text.Substring(alignment.Length));
        jsonObj.Add("alignment", alignment);

        CreateNoticeDetailTextModel model = new CreateNoticeDetailTextModel();
        model.DeSerialize(jsonObj);

        NodeInfo.NodeData nodeDate = new NodeInfo.NodeData();
        nodeDate._prfabName = DefsClient.NodeDataPrefabPaths.NOTICE_DETAIL_TEXT;
        nodeDate._data = model;

        prfabInfo._nodeDataList.Add(nodeDate);

        return prfabInfo;
    }

    /// <summary>
    /// Returns only the data for one more line so it can be appended to an existing text block
    /// node.
    /// </summary>
    private NodeInfo.NodeData createPopupTextOnly(string text, string alignment)
    {
        Dictionary<string, object> jsonObj = new Dictionary<string, object>();
        jsonObj.Add("text", text.Substring(alignment.Length));
        jsonObj.Add("alignment", alignment);

        CreateNoticeDetailTextModel model = new CreateNoticeDetailTextModel();
        model.DeSerialize(jsonObj);

        NodeInfo.NodeData nodeDate = new NodeInfo.NodeData();
        nodeDate._prfabName = DefsClient.NodeDataPrefabPaths.NOTICE_DETAIL_TEXT;
        nodeDate._data = model;

        return nodeDate;
    }

    //! HOME/Noticeの情報を取得する
    private IEnumerator noticeApi()
    {
        // Fetches the notice list and shows it as one banner view inside the notice popup.
        ApiResult resultAccessCheck = null;
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_NEWS_LIST, (ApiResult _result) =>
        {
            resultAccessCheck = _result;
        }));

        // On failure no popup opens and the touch lock set by openNoticePopup is released.
        if (resultAccessCheck._isSuccess)
        {
            List<object> jsonInfo = new List<object>();
            // The response must contain "information_list" as a list; the cast throws otherwise.
            jsonInfo = (List<object>)resultAccessCheck._data["information_list"];
            NodeInfoList result = new NodeInfoList();

            List<string> actionList = new List<string>()
            {
                "openNoticeDetail"
            };

            NodeInfo prfabInfo = new NodeInfo();
            prfabInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.BANNER_VIEW;

            // All notices go into a single NodeInfo, so the popup shows them as one banner list.
            foreach (object data in jsonInfo)
            {
                Dictionary<string, object> jsonObj = (Dictionary<string, object>)data;
                // Adds to the response's own dictionaries; Add throws if an entry already has an
                // "action" key.
                jsonObj.Add("action", actionList);
                CreateBannerModel model = new CreateBannerModel();
                model.DeSerialize(jsonObj);

                NodeInfo.NodeData nodeDate = new NodeInfo.NodeData();
                nodeDate._data = model;
                nodeDate._prfabName = DefsClient.NodeDataPrefabPaths.BANNER_PREFAB;

                prfabInfo._nodeDataList.Add(nodeDate);
            }

            // openNoticeDetail is registered so a tapped notice banner opens its detail.
            result._nodeInfoList.Add(prfabInfo);
            result._actionList.Add(openNoticeDetail);

            StartCoroutine(_objPopup.openAnimetion(PopupKey.Notice.ToString(), result, true));
        }
        // 失敗したら閉じる
        else
        {
            _objPopup.setTouchProtection(false);
        }
    }

    /// <summary>
    /// Plays the side menu slide-in only when it is not already sliding in or resting in place, so
    /// repeated calls do not restart it, then slides in the main menu.
    /// </summary>
    private void moveInSideMenu()
    {
        if (_sideMenuAnimator != null)
        {
            // Reads the state of layer 0, the layer the state names refer to.
            AnimatorStateInfo currentInfo = _sideMenuAnimator.GetCurrentAnimatorStateInfo(0);
            if (!currentInfo.IsName("MoveInSide") && !currentInfo.IsName("StopInSide"))
            {
                _sideMenuAnimator.CrossFade("MoveInSide", 0f);
            }
        }
        SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu();
    }

    /// <summary>
    /// 画像を取得するコルーチン
    /// </summary>
    /// <param name="url">対象の画像パス</param>
    IEnumerator load(string url, UnityAction<byte[]> callback)
    {
        // Disposes the request when the block ends, after the callback has read its bytes.
        using (WWW www = new WWW(url))
        {
            // Polls once per frame until the download ends.
            while (!www.isDone)
            {
                yield return null;
            }

            if (callback != null)
            {
                callback.Invoke(www.bytes);
            }
        }

        yield return null;
    }

    /// <summary>
    /// Stops any playing voice, picks the next serif key for the current character and shows the
    /// voice icon when the card has voice data.
    /// </summary>
    private void changeCardSerif()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.stopVoice();

        // The null check also keeps _nowSelectChara within _homeBootInfoCharaModels, so the direct
        // indexing here and in isVoice stays in range.
        if (_homeBootInfoCharaModel != null)
        {
            Dictionary<Defs.CardVoiceKey, string> serifDic = _homeBootInfoCharaModels[_nowSelectChara]._serifDic;
            // A card with no serifs leaves the key and index unchanged.
            if (0 < serifDic.Count)
            {
                // The running index becomes the voice key; keys are tried in order.
                _cardVoiceKey = (Defs.CardVoiceKey)_serifListIndex;

                // A missing key or an empty serif sends the sequence back to the default index.
                if (serifDic.ContainsKey(_cardVoiceKey) == false ||
                    (serifDic.ContainsKey(_cardVoiceKey) && serifDic[_cardVoiceKey] == string.Empty))
                {
                    _serifListIndex = _serifListDefaultIndex;
                    _cardVoiceKey = (Defs.CardVoiceKey)_serifListIndex;
                }

                // The icon follows whether the card has a voice URL, not whether this serif has a
                // voice.
                _objImgVoice.SetActive(isVoice());

                // Example with default 0 and keys 0 to 2 filled: taps give keys 0, 1, 2, then key
                // 3 is missing and the fourth tap gives 0 again.
                _serifListIndex++;
            }
        }
    }

    /// <summary>
    /// True when the current card's voice asset URL is not empty.
    /// </summary>
    private bool isVoice()
    {
        return (_homeBootInfoCharaModels[_nowSelectChara]._voiceAssetUrl != string.Empty) ? true : false;
    }

    /// <summary>
    /// Plays the voice for the key chosen by the last changeCardSerif call for the current card.
    /// </summary>
    public void onClickPlayVoice()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.playVoiceByCardSerif(_homeBootInfoCharaModels[_nowSelectChara]._cardId, _cardVoiceKey);
    }

    /// <summary>
    /// Tap handler for the character; it is also the last step of each swipe, so a swipe plays the
    /// same sound effect.
    /// </summary>
    public void changeCardSerifClick()
    {
        changeCardSerif();
        SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_028);
    }

    /// <summary>
    /// webviewのURLをセットする
    /// </summary>
    private string CreateWebviewUrl(string uid)
    {
        // The transaction id is the current UTC time formatted yyyyMMddHHmmss, so each opened page
        // gets a new URL.
        string url = Defs.WEBVIEW_SITE_URL + "index?id=" + uid + "&" + Api.AddParamKey.TRANSACTION_ID + "=" + System.DateTime.UtcNow.ToString("yyyyMMddHHmmss");

        return url;
    }

    /// <summary>
    /// With no model nothing is loaded and the shop link keeps its current sprite and message.
    /// </summary>
    private IEnumerator setShopLink(HomeBootInfoShopLinkModel model)
    {
        if (model != null)
        {
            // The shared card asset bundle manager loads the SD character by asset key and
            // character id.
            var manager = CommonObject.Instance._CardAssetBundleManager;
            AssetBundleUseBase.AssetBundleDataKey key = AssetBundleUseBase.AssetBundleDataKey.SdCharacter;
            int charaId = model._shopLinkCharacterId;

            CharacterMasterData cahraMaster = CharacterMaster.GetMasterByCharacterId(charaId);

            // The character master's SD asset URL is registered under the SdCharacter key before
            // the load.
            AssetBundleCache.setCache(key, cahraMaster.SdCharaAssetUrl);
            // Waits for the bundle so the sprite can be read on the next line.
            yield return StartCoroutine(manager.load(key, charaId));
            // The sprite is read before the unload below, which must stay after it.
            setShopLinkSdCharaSprite(CardAssetBundleManager.getSdCharacterSprite(charaId));
            setShopLinkTextMessage(model._shopLinkCharacterTalk);
            // The bundle is released once the sprite and message have been handed to the ShopLink
            // component.
            manager.unload(key, charaId);
        }
    }

    /// <summary>
    /// The target object must carry a ShopLink component; GetComponent returns null otherwise.
    /// </summary>
    private void setShopLinkSdCharaSprite(Sprite sprite)
    {
        _objShopLink.GetComponent<ShopLink>().setSdCharaSprite(sprite);
    }

    private void setShopLinkTextMessage(string msg)
    {
        _objShopLink.GetComponent<ShopLink>().setTextMessage(msg);
    }

    /// <summary>
    /// Turns each banner entry into a BannerObjectModel, waits for its texture and hands it to
    /// addCallback; an empty or null list calls nullCallback instead, and without both callbacks
    /// nothing happens.
    /// </summary>
    private IEnumerator createBannerModel(List<Dictionary<string, object>> jsonObjList, System.Action<int, BannerObjectModel> addCallback = null, System.Action nullCallback = null)
    {
        // Every banner taps through changeSceneBanner, which reads category and detail id from the
        // banner.
        UnityAction<object> action = changeSceneBanner;
        // Keys start at 1 on each call, so both banner rows use the keys 1, 2, 3 and so on.
        int index = 1;

        if (addCallback != null && nullCallback != null)
        {
            if (jsonObjList != null && 0 < jsonObjList.Count)
            {
                foreach (Dictionary<string, object> obj in jsonObjList)
                {
                    // The entry dictionaries are changed in place; Add throws if one already has
                    // "key" or "action".
                    obj.Add("key", index);
                    obj.Add("action", action);

                    BannerObjectModel model = new BannerObjectModel();
                    // The shared banner sprite dictionary is passed in so the model can take its
                    // sprite from it.
                    model.DeSerialize(obj, _bannerSpriteList);
                    // The texture load is awaited before the model is added, so banners are added
                    // one after another in list order.
                    yield return StartCoroutine(ResourceManager.loadTexture(model._bannerUrl));

                    // In openScene addCallback is Dictionary.Add, so a repeated key throws.
                    addCallback(model._key, model);
                    index++;
                }
            }
            else
            {
                // openScene uses this callback to hide the empty banner row.
                nullCallback();
            }
        }
    }
}
