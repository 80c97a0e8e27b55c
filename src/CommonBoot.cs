/*
 * Runs the boot scene. It creates or loads the user, fetches boot info and several master data
 * lists from the web API into caches, registers and preloads asset bundles, restores pending
 * purchases, and then picks the first scene. openScene drives all of this as one coroutine. It
 * calls firstApi for the boot model, and calls the popup helpers when PlayerPrefs hold an
 * interrupted quest, battle or battle result. The shared _isPopup flag links the two sides:
 * openScene sets it, opens a popup and polls until a button callback clears it, and the OK
 * callbacks set the recovery flags read next. An accepted recovery pushes its scene and ends the
 * coroutine; otherwise it routes to login bonus, home or tutorial.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc.LoginBonus;
using UniRx;
using System.Linq;
using System.Runtime.CompilerServices;
using Torrenia.Fc.InAppPurchasing;
using UnityEngine.Purchasing;
using Torrenia.Fc;
using Torrenia.Fc.Master;
using Torrenia.Fc.Circle;

public class CommonBoot : MonoBehaviourBase
{
    [SerializeField]
    UserInfo _userInfo;

	[SerializeField]
	PopupManager _objPopup;
	/// <summary>
	/// Set true by openScene before each recovery popup opens and cleared by either of that popup's
	/// buttons; openScene waits on it frame by frame.
	/// </summary>
	private bool _isPopup;
	/// <summary>
	/// This flag and the two below are set only by the OK button of their popup and are never
	/// cleared; openScene reads each right after its popup closes.
	/// </summary>
	private bool _isQuestRecovery;
	private bool _isUserBattleRecovery;
	private bool _isUserBattleResultRecovery;

    /// <summary>
    /// Taken from CommonObject in Awake. When it is null, both the restore subscription and the
    /// purchase step in openScene are skipped.
    /// </summary>
    FcPurchaseManager purchaseManager;

    #region Unity LifeCycle

    /// <summary>
    /// Subscribes to restore-success events with an empty handler; AddTo ties the subscription to
    /// this component so it is disposed when the GameObject is destroyed.
    /// </summary>
    void Awake()
    {
        // 購入周り初期化 購入が残っている場合でもボーナス画面内で購入する導線はないのでここで処理する
        // Purchasing初期化
        this.purchaseManager = CommonObject.Instance.PurchaseManager;
        if (this.purchaseManager != null)
        {
            // 購入リストア成功時のコールバックを登録
            this.purchaseManager.OnPurchaseRestoreAsObservable()
                .Subscribe(_ =>
                {
                    // セレクター処理は行わない 購入アイテムをWebAPIで取得して引き換える
                })
                .AddTo(this);
        }
    }

    #endregion

    /// <summary>
    /// Boot sequence in which every API request is awaited in order, so each later step can rely on
    /// the caches filled before it. User creation runs first, then firstApi, whose callback
    /// replaces the placeholder model.
    /// </summary>
    public override IEnumerator openScene()
	{

        yield return StartCoroutine(this.GetComponent<UserCreate>().createUserExec());
        // Placeholder so model is not null before firstApi returns; firstApi always invokes its
        // callback, which overwrites it with the deserialized result.
        CommonBootInfoModel model = new CommonBootInfoModel();
		yield return StartCoroutine(this.firstApi((reslut)=>{model = reslut;}));

		ApiResult cardLevelUpcallback = null;
		// Each master list follows the same pattern: the lambda captures the ApiResult, and after
		// the request coroutine finishes, its _data is handed to a CacheMasterDataManager setter.
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_CARD_LEVEL_UP_MASTER, (ApiResult result) => {
			cardLevelUpcallback = result;
		}));
		CacheMasterDataManager.setCardLevelUpMasterDataList(cardLevelUpcallback._data);

        ApiResult equipmentLevelUpcallback = null;
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_LEVEL_UP_EQUIPMENT_MASTER, (ApiResult result) => {
			cardLevelUpcallback = result;
		}));
		CacheMasterDataManager.setEquipmentLevelUpMasterDataList(cardLevelUpcallback._data);

		ApiResult skillMasterCallback = null;
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_CARD_SKILL_MASTER, (ApiResult result) => {
			skillMasterCallback = result;
		}));
		CacheMasterDataManager.setCardSkillDataList(skillMasterCallback._data);

		ApiResult thumbnailMasterCallback = null;
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_THUMBNAIL_MASTER, (ApiResult result) => {
			thumbnailMasterCallback = result;
		}));
		CacheMasterDataManager.setCardRelatedMasterDataList(thumbnailMasterCallback._data);

		ApiResult thumbnailMasterEquipCallback = null;
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_THUMBNAIL_MASTER_EQUIPE, (ApiResult result) => {
			thumbnailMasterEquipCallback = result;
		}));
		CacheMasterDataManager.setEquipmentMasterDataList(thumbnailMasterEquipCallback._data);

        ApiResult nameMasterCallback = null;
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_CARD_NAME_LIST, (ApiResult result) => {
			nameMasterCallback = result;
		}));
		CacheMasterDataManager.setNameMaseterDataList(nameMasterCallback._data);

        // マスターデータのキャッシュを最新に更新
        yield return MasterCache.UpdateMasterCache().ToYieldInstruction();

		yield return StartCoroutine(SingletonMonoBehaviour<SceneManager>.Instance.userInformationApi());

        // Circle information and facility master data come from UniRx observables;
        // ToYieldInstruction makes the coroutine wait for each to complete in turn.
        yield return CircleInformationCache.FetchCircleInformation().ToYieldInstruction();

        yield return CircleFacilityMasterInformationCache.FetchFacilityMasterInformation().ToYieldInstruction();

        // The whole block, including the purchase step and the text caching after the wait, is
        // skipped when no asset bundle section was deserialized.
        if (model._assetBundle != null)
        {
			// These loops register each URL in AssetBundleCache under the key for its asset type.
			foreach (var url in model._assetBundle._thumbnail)
			{
				AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, url);
			}
			foreach (var url in model._assetBundle._equipment)
			{
                AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.EquipmentThumbnail, url);
			}
			foreach (var url in model._assetBundle._item)
			{
                AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.Item, url);
			}
			foreach (var url in model._assetBundle._tutorialImg)
			{
                AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.TutorialImg, url);
			}
			// Navi images get no cache key; each load coroutine is started and not awaited.
			foreach (var url in model._assetBundle._naviImg)
			{
                // 距離で読むのでDLのみ
                StartCoroutine(CommonObject.Instance._NaviAssetBundleManager.load(url));
			}
			foreach (var url in model._assetBundle._gachaBgChara)
			{
                AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.GachaBgChara, url);
			}
			foreach (var url in model._assetBundle._gachaBgEquip)
			{
                AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.GachaBgEquip, url);
			}
			// textBundle, tipsBundle and tutorialTipsBundle are filled by callbacks from loads
			// that are started but not awaited, so each may still be null when read after the wait
			// below.
			AssetBundle textBundle = null;
			foreach (var url in model._assetBundle._texts)
			{
				// Each loop declares its own local cb, which captures that loop's bundle variable.
				// If several URLs are listed, a later result replaces the earlier one, and the
				// earlier bundle is unloaded with Unload(false), so only the last delivered bundle
				// is kept. A repeat delivery of the same bundle is not unloaded.
				void cb(AssetBundle result)
				{
					if (textBundle != null && textBundle != result) { textBundle.Unload(false); }
					textBundle = result;
				}
				StartCoroutine(AssetBundleManager.loadAssetBundleBootText(url, cb));
			}
			AssetBundle tipsBundle = null;
			foreach (var url in model._assetBundle._tips)
			{
				void cb(AssetBundle result)
				{
					if (tipsBundle != null && tipsBundle != result) { tipsBundle.Unload(false); }
					tipsBundle = result;
				}
				StartCoroutine(AssetBundleManager.loadAssetBundleBootText(url, cb));
			}
			AssetBundle tutorialTipsBundle = null;
			foreach (var url in model._assetBundle._tutorialTips)
			{
				void cb(AssetBundle result)
				{
					if (tutorialTipsBundle != null && tutorialTipsBundle != result) { tutorialTipsBundle.Unload(false); }
					tutorialTipsBundle = result;
				}
				StartCoroutine(AssetBundleManager.loadAssetBundleBootText(url, cb));
			}
			foreach (var url in model._assetBundle._bgm)
			{
				// A URL containing "sb_08" after its first character is neither registered nor
				// loaded; IndexOf returns -1 when the text is absent and 0 when it is at the
				// start, and both of those pass.
				if (0 < url.IndexOf("sb_08")) { continue; }
				AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.Bgm, url);
                // このタイミングだと解放が遅くキャッシュがはられてるのでstartにも含まれているのですでに処理が行われている実体はすぐ解放する
                StartCoroutine(AssetBundleManager.loadAssetBundle(url, delegate(AssetBundle result) { result.Unload(false); }));
			}
			foreach (var url in model._assetBundle._se)
			{
                AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.Se, url);
                // このタイミングだと解放が遅くキャッシュがはられてるのでstartにも含まれているのですでに処理が行われている実体はすぐ解放する
				StartCoroutine(AssetBundleManager.loadAssetBundle(url, delegate(AssetBundle result) { result.Unload(false); }));
            }
			foreach (var url in model._assetBundle._naviVoice)
			{
                AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.NaviVoice, url);
                // このタイミングだと解放が遅くキャッシュがはられてるのでstartにも含まれているのですでに処理が行われている実体はすぐ解放する
				StartCoroutine(AssetBundleManager.loadAssetBundle(url, delegate(AssetBundle result) { result.Unload(false); }));
			}
			foreach (var url in model._assetBundle._tutorial)
			{
                AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.TutorialVoice, url);
                // このタイミングだと解放が遅くキャッシュがはられてるのでstartにも含まれているのですでに処理が行われている実体はすぐ解放する
				StartCoroutine(AssetBundleManager.loadAssetBundle(url, delegate(AssetBundle result) { result.Unload(false); }));
			}
            // InAppPurchasing
            if (this.purchaseManager != null)
            {
                // 購入周り初期化
                yield return this.purchaseManager.UpdateProducts().ToYieldInstruction();

                // 購入が決済だけ行われて未完了のものがあればまず購入を復元する
                if (this.purchaseManager.PendingProducts.Any())
                {
                    // Restore is called without waiting; its success reaches only the empty
                    // handler subscribed in Awake.
                    this.purchaseManager.Restore();
                }
            }

            // Fixed five-second pause, which is the only delay between starting the text bundle
            // loads and reading their results below.
            yield return new WaitForSeconds(5f);
            yield return StartCoroutine(SingletonMonoBehaviour<Loading>.Instance._getBootLoading.endLoading());
            // Each bundle is used and unloaded only when it has loaded.
            if (textBundle != null)
            {
                // Every name in both enums is cached from the main text bundle first.
                foreach (var item in Enum.GetValues(typeof(Defs.AssetBundleCsvName)))
                {
                    AssetBundleManager.setCacheText((Defs.AssetBundleCsvName)item, textBundle);
                }
                foreach (var item in Enum.GetValues(typeof(Defs.AssetBundleTextName)))
                {
                    AssetBundleManager.setCacheText((Defs.AssetBundleTextName)item, textBundle);
                }
                // tips and tutorial_tips are members of AssetBundleCsvName, so the loop above
                // already set them from textBundle. These lines replace them from their own
                // bundles when those loaded, and they run only if textBundle loaded too.
                if (tipsBundle != null) { AssetBundleManager.setCacheText(Defs.AssetBundleCsvName.tips, tipsBundle); }
                if (tutorialTipsBundle != null) { AssetBundleManager.setCacheText(Defs.AssetBundleCsvName.tutorial_tips, tutorialTipsBundle); }
                // Unload(false) frees the bundle but keeps objects already loaded from it.
                textBundle.Unload(false);
            }
            // The tips bundles are unloaded even when textBundle never loaded and they were
            // therefore not cached.
            if (tipsBundle != null) { tipsBundle.Unload(false); }
            if (tutorialTipsBundle != null) { tutorialTipsBundle.Unload(false); }
        }

		// ここでAPIで取得したチュートリアルのステップによって、
		// スキップするチュートリアルのPLAYER_PREFS_KEYにフラグを入れるかどうか判定
		// チュートリアル開始に必要なAPIで受け取る
		if (0 < model._simpleTutorialIdList.Count)
		{
			// The DefsTutorial map is keyed by scene, so it is inverted to look up the ids sent by
			// the API; ids with no matching scene are ignored.
			Dictionary<int, SceneManager.Scenes> tmpDic = createSimpleTutorialRegIdScenes();
			foreach (var item in model._simpleTutorialIdList)
			{
				if (tmpDic.ContainsKey(item))
				{
					// コールバックはいらない
					SingletonMonoBehaviour<TutorialManager>.Instance.setSimpleTutorialPlayerPrefsByApiData(tmpDic[item]);
				}
			}
		}

        // Prepares the small popup view prefab before any recovery popup can open.
        InitPopupView();

        // ログインボーナス
        bool isLoginBonus = false;
        // The login bonus is fetched only after the tutorial is cleared; otherwise isLoginBonus
        // stays false, and the tutorial branch at the end does not read it.
        if (SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear)
        {
            // APIから取得する前にCacheにデータを受け渡しておかないと、
            // もし、APIで取得する前にHome遷移したら、本当は取得するべきなのに、
            // Cacheが無いから取ってこないという事が起きてしまう可能性がある
            ApiResult callback = null;
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_LOGINBONUS_INFO, (ApiResult result) => {
                callback = result;
            }));

            LoginBonusModel bonusModel = new LoginBonusModel();
            bonusModel.DeSerialize(callback._data);
            // A bonus counts when the normal bonus index is positive or any event bonus exists.
            // For example, index 0 with one event entry still caches the model and routes to
            // LoginBonusAnim.
            if (bonusModel._normalInfo._bonusIndex > 0 || bonusModel._eventInfo.Count > 0)
            {
                Cache.getInstance().set("LoginBonusModel", bonusModel);
                isLoginBonus = true;
            }
            else
            {
                isLoginBonus = false;
            }
        }

        // クエスト復帰
        if (PlayerPrefs.HasKey(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_DATA_URL.ToString()) &&
            PlayerPrefs.HasKey(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_STAGE_ID.ToString()) &&
            PlayerPrefs.HasKey(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_USER_QUEST_ID.ToString()))
        {
            // The popup animation is started without waiting; the loop below polls each frame
            // until a button callback clears _isPopup.
            _isPopup = true;
            this.initQuestRecoveryPopup();
            StartCoroutine(this._objPopup.openAnimetion(PopupManager.PopupKey.QuestRecovery, this.createQuestResumuPopupNode()));

            while (_isPopup) { yield return null; }

            if (_isQuestRecovery)
            {
                // int.Parse below throws if the stored stage id is not an integer.
                string stageId = EncryptPlayerPrefs.getString(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_STAGE_ID);

                //クエストアニメ内で Cache.getInstance().get(DefsCache.SelectQuest.SELECT_QUEST_ID) で使用するため、
                //ここで
                Cache.getInstance().set(DefsCache.SelectQuest.SELECT_QUEST_ID, int.Parse(stageId));

                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.QuestAnim);
                // Ending here skips the battle checks, the login bonus routing and home routing.
                yield break;
            }
        }
        else
        {
            // If any of the three keys is missing, all three are removed so a partial set is not
            // left behind.
            PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_DATA_URL.ToString());
            PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_STAGE_ID.ToString());
            PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_USER_QUEST_ID.ToString());
        }

        // 対戦中断(ゲーム外で対戦が終了していたらバトルに進める)
        if (PlayerPrefs.HasKey(Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL.ToString()) && SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear)
        {
            _isPopup = true;
            this.initUserBattleRecoveryPopup();
            StartCoroutine(this._objPopup.openAnimetion(PopupManager.PopupKey.UserBattleRecovery, this.createUserBattleResumuPopupNode()));

            while (_isPopup) { yield return null; }

            if (_isUserBattleRecovery)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.UserBattleAnimStart);
                yield break;
            }
        }
        else
        {
            // Also reached when the URL key exists but the tutorial is not cleared, so the saved
            // battle URL is discarded in that case too.
            PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL.ToString());
        }

        // 対戦中断(ゲーム外で対戦が終了していたらバトルに進める)
        if (PlayerPrefs.HasKey(Defs.PLAYER_PREFS_KEY.USER_BATTLE_RESULT.ToString()) && SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear)
        {
            _isPopup = true;
            this.initUserBattleResultRecoveryPopup();
            StartCoroutine(this._objPopup.openAnimetion(PopupManager.PopupKey.UserBattleResultRecovery, this.createUserBattleResultResumuPopupNode()));

            while (_isPopup) { yield return null; }

            if (_isUserBattleResultRecovery)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.UserBattleResult);
                yield break;
            }
        }
        else
        {
            // As above, a stored result is also dropped while the tutorial is not cleared.
            PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_BATTLE_RESULT.ToString());
        }

        // Reached only when no recovery popup was accepted.
        if (SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear == true)
        {
            if (isLoginBonus)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.LoginBonusAnim);
            }
            else
            {
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Home);
            }
        }
        else
        {
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.TutorialStart);
        }
	}
	
    /// <summary>
    /// Yields a single value and finishes; there is nothing to release on leaving.
    /// </summary>
    public override IEnumerator closeScene(SceneManager.Scenes nextScene)
    {
        yield return true;
    }

    #region Coroutine

    IEnumerator Start()
    {
		yield return true;
    }

    #endregion

    // 取れるものをなるべく先にとっておきたい 他に何かあればここに加えていく方向で
    private IEnumerator firstApi(Action<CommonBootInfoModel> callback)
    {
        // Requests the boot info, then deserializes the same _data into two models: the boot model
        // for the caller and the home boot model for the cache.
        ApiResult apiCallback = null;
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_COMMON_BOOT_INFO, (ApiResult result) =>
        {
            apiCallback = result;
        }));
		CommonBootInfoModel _model = new CommonBootInfoModel();
        _model.DeSerialize(apiCallback._data);
        // The home screen's characters and shop link come with the boot info; its notice popup opens on the first visit after boot.
        HomeBootInfoModel homeBootInfo = new HomeBootInfoModel();
        homeBootInfo.DeSerialize(apiCallback._data);
        Cache.getInstance().set(DefsCache.Common.HOME_BOOT_INFO, homeBootInfo);
        Cache.getInstance().set(DefsCache.Home.IS_HOME_NOTICE, false);
        // The caller receives the model before the boot version is saved; saveMasterDataVersion
        // runs after the callback returns.
        callback(_model);
        this.saveMasterDataVersion(_model._bootVer);
    }

	private void InitPopupView()
	{
		this._objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);
	}

	/// <summary>
	/// Cancel removes the three quest keys, so the prompt does not come back on the next boot; OK
	/// keeps them and sets _isQuestRecovery. Both buttons close the popup and clear _isPopup, which
	/// releases the wait in openScene.
	/// </summary>
	private void initQuestRecoveryPopup()
	{
		var buttonList = new List<PopupButtonModel>
		{
			{
				new PopupButtonModel(DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, () =>
					{
						this._objPopup.closeAnimetion();
						this._isPopup = false;
						PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_DATA_URL.ToString());
						PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_STAGE_ID.ToString());
						PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_USER_QUEST_ID.ToString());
					}
				)
			},
			{
				new PopupButtonModel(DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, () =>
						{
							this._objPopup.closeAnimetion();
							this._isPopup = false;
							_isQuestRecovery = true;
						}
				)
			},
		};
		this._objPopup.setPopupButtonData(PopupManager.PopupKey.QuestRecovery, "中断クエスト", buttonList);
	}
	
	/// <summary>
	/// Same two buttons as the quest popup, but Cancel removes only the battle URL key.
	/// </summary>
	private void initUserBattleRecoveryPopup()
	{
		var buttonList = new List<PopupButtonModel>
		{
			{
				new PopupButtonModel(DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, () =>
					{
						this._objPopup.closeAnimetion();
						this._isPopup = false;
						PlayerPrefs.DeleteKey( Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL.ToString() );
					}
				)
			},
			{
				new PopupButtonModel(DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, () =>
						{
							this._objPopup.closeAnimetion();
							this._isPopup = false;
							_isUserBattleRecovery = true;
						}
				)
			},
		};
		this._objPopup.setPopupButtonData(PopupManager.PopupKey.UserBattleRecovery, "中断試合", buttonList);
	}
	
	/// <summary>
	/// Cancel removes the stored battle result key; OK sets _isUserBattleResultRecovery.
	/// </summary>
	private void initUserBattleResultRecoveryPopup()
	{
		var buttonList = new List<PopupButtonModel>
		{
			{
				new PopupButtonModel(DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, () =>
					{
						this._objPopup.closeAnimetion();
						this._isPopup = false;
						PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_BATTLE_RESULT.ToString());
					}
				)
			},
			{
				new PopupButtonModel(DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, () =>
						{
							this._objPopup.closeAnimetion();
							this._isPopup = false;
							_isUserBattleResultRecovery = true;
						}
				)
			},
		};
		this._objPopup.setPopupButtonData(PopupManager.PopupKey.UserBattleResultRecovery, "中断結果", buttonList);
	}

	/// <summary>
	/// Builds the popup body: a VIEW_NODE entry first, then one text view node per string at the
	/// default font size, in list order.
	/// </summary>
	private NodeInfoList createQuestResumuPopupNode()
	{
		NodeInfoList nodeList = new NodeInfoList();
		var nodeData = new NodeInfo();
		nodeData._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;
		nodeList._nodeInfoList.Add(nodeData);
		List<string> list = new List<string>{
			string.Empty,
			"中断したクエストデータがあります",
			"再開しますか？",
		};
		foreach (var item in list)
		{
			var tmpViewNodeData = new NodeInfo();
			var tmpNodeTextData = new NodeInfo.NodeData();
			tmpViewNodeData._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
			var tmpTextData = new CreateTextModel();
			tmpTextData.DeSerialize(new Dictionary<string, object>{
				{ "text", item },
				{ "fontSize", Defs.DEFAULT_FONT_SIZE },
			});
			tmpNodeTextData._data = tmpTextData;
			tmpNodeTextData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
			tmpViewNodeData._nodeDataList.Add(tmpNodeTextData);
			nodeList._nodeInfoList.Add(tmpViewNodeData);
		}
		return nodeList;
	}
	
	/// <summary>
	/// Unlike the other two builders, adds no leading VIEW_NODE entry, only the three text nodes.
	/// </summary>
	private NodeInfoList createUserBattleResumuPopupNode()
	{
		NodeInfoList nodeList = new NodeInfoList();
		List<string> list = new List<string>{
			string.Empty,
			"中断したバトルがあります",
			"再開しますか？",
		};
		foreach (var item in list)
		{
			var tmpViewNodeData = new NodeInfo();
			var tmpNodeTextData = new NodeInfo.NodeData();
			tmpViewNodeData._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
			var tmpTextData = new CreateTextModel();
			tmpTextData.DeSerialize(new Dictionary<string, object>{
				{ "text", item },
				{ "fontSize", Defs.DEFAULT_FONT_SIZE },
			});
			tmpNodeTextData._data = tmpTextData;
			tmpNodeTextData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
			tmpViewNodeData._nodeDataList.Add(tmpNodeTextData);
			nodeList._nodeInfoList.Add(tmpViewNodeData);
		}
		return nodeList;
	}

	/// <summary>
	/// Same layout as the quest builder, with result wording.
	/// </summary>
	private NodeInfoList createUserBattleResultResumuPopupNode()
	{
		NodeInfoList nodeList = new NodeInfoList();
		var nodeData = new NodeInfo();
		nodeData._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;
		nodeList._nodeInfoList.Add(nodeData);
		List<string> list = new List<string>{
			string.Empty,
			"中断した結果があります",
			"再開しますか？",
		};
		foreach (var item in list)
		{
			var tmpViewNodeData = new NodeInfo();
			var tmpNodeTextData = new NodeInfo.NodeData();
			tmpViewNodeData._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
			var tmpTextData = new CreateTextModel();
			tmpTextData.DeSerialize(new Dictionary<string, object>{
				{ "text", item },
				{ "fontSize", Defs.DEFAULT_FONT_SIZE },
			});
			tmpNodeTextData._data = tmpTextData;
			tmpNodeTextData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
			tmpViewNodeData._nodeDataList.Add(tmpNodeTextData);
			nodeList._nodeInfoList.Add(tmpViewNodeData);
		}
		return nodeList;
	}

	/// <summary>
	/// Dictionary.Add throws ArgumentException if two scenes share a registration id.
	/// </summary>
	private Dictionary<int, SceneManager.Scenes> createSimpleTutorialRegIdScenes()
	{
		Dictionary<int, SceneManager.Scenes> tmpDic = new Dictionary<int, SceneManager.Scenes>();
		foreach (KeyValuePair<SceneManager.Scenes, int> it in SingletonMonoBehaviour<DefsTutorial>.Instance.simpleTutorialScenesRegId)
		{
			tmpDic.Add(it.Value, it.Key);
		}
		return tmpDic;
	}
    
    /// <summary>
    /// Stores bootVer in PlayerPrefs only when it is larger than the saved value, which GetInt
    /// reads as 0 when the key is absent. For example, a saved 12 with a bootVer of 10 leaves 12.
    /// </summary>
    private void saveMasterDataVersion(int bootVer=0)
    {
        // そこまで事故につながらないと考えているので普通に保存する
        var newverstion = PlayerPrefs.GetInt(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.BOOT_VER.ToString());
        if (newverstion < bootVer)
        {
            PlayerPrefs.SetInt(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.BOOT_VER.ToString(), bootVer);
            PlayerPrefs.Save();
        }
        // The cache always receives the server's bootVer, even when PlayerPrefs kept a higher one.
        Cache.getInstance().set(DefsCache.CommonBoot.BOOT_VER, bootVer);
    }
}
