/*
 * Drives the sub-title bar at the top of a screen: whether it shows, whether it offers a back
 * button, and which screen name its label reads. Each decision starts from the name returned by
 * SceneManager.getRecentSceneName, parsed by name into BackScenesView, SceneManager.BackScenes or
 * SceneManager.Scenes and reinterpreted through integer casts. initializationBackButton must run
 * first, since it loads the background sprite and wires the button to backScene. checkNextScene
 * and changeNextSceneName then refresh the bar, and backScene pushes the previous scene unless
 * cache flags redirect it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class BackSceneButton : MonoBehaviour {

	/// <summary>
	/// タイトルに表示する画面　その他表示不要
	/// </summary>
	public enum BackScenesView {
		/// <summary>
		/// Only the name lookup and the -1 test matter: changeNameTutorialClear casts the parsed
		/// value to SceneNames, so -1 becomes None and any other value, duplicates included, picks
		/// the branch that can show the bar. A scene name missing here makes Enum.Parse throw.
		/// </summary>
		GameStartup = -1,
		Opening = -1,
		Title = -1,

		Home = -1,
		CommonBoot = -1,
		LoginBonusAnim = -1,

		Present = 1000,

		Card = 2000,
		CardDeck = 2000,
		CardDeckSelectCard = 2000,
		CardDeckDefenseOrder = 2000,
		CardComposition = 2000,
		CardCompositionMaterial = 2000,
		CardCompositionAnim = -1,
		CardCompositionResult = -1,

		CardEvolution = 2000,
		CardEvolutionAnim = -1,
		CardEvolutionResult = -1,

		CardLimitBreack = 2000,
		CardLimitBreackMaterial = 2000,
		CardLimitBreackAnim = -1,
		CardLimitBreackResult = -1,

		CardSale = 2000,
		CardBox = 2000,
		CardBook = 10000,

		Equipment = 2807,

		Gacha = 3000,
		GachaAnim = -1,
		GachaResult = 3003,
		GachaDetail = -1,

		PanelGachaAnim = 3100,
		BoardGameGacha = 3003,
		BoardGameGachaAnim = -1,

		ScenarioTop = 2,
		ScenarioCharacter = 4000,
		ScenarioCharacterEpisord = 4001,
		ScenarioEvent = 4000,
		ScenarioEventEpisord = 4003,
		ScenarioQuest = 4000,
		ScenarioQuestEpisord = 4005,
		ScenarioExecution = -1,

		Quest = 5000,
		QuestSelectStage = 5000,
		QuestAnim = 2,
		QuestResult = -1,
		RaidResult = -1,
		BossAnim = -1,

		UserBattle = 6000,
		UserBattleSelectOpponent = 6000,
		UserBattleSelectSupport = 6000,
		UserBattleSelectDeck = 6000,
		UserBattleResult = -1,
		UserBattleAnimStart = -1,
		UserBattleAnimSelectCard = -1,
		UserBattleAnimBattle = -1,
		UserBattleAnimResult = -1,
		UserBattleRankResult = -1,

		Friend = 7000,
		FriendList = 7000,
		FriendApplyingList = 7000,
		FriendApprovalWaitList = 7000,
		UserSearch = 7000,

		Menu = 10000,
		HelpDetail = 10000,
		Shop = 10000,
		ExchangeShop = 11000,
		Item = 10000,
		ItemList = 10000,
		Support = 10000,
		Profile = 10000, //メニューから飛ぶのは10000
		Purchase = 10000,
		Loading = -1,
		RivalHistory = 5000, //ScenarioからしかアクセスしないのでScenarioと同じ
		
		Prologue = -1, 		//プロローグアニメなのですべてのシーンをNoneと設定
		TacticalSituation = 16000, // 戦況画面

		AccumulatedPointsEventTop = -1, //累計ptイベントトップ画面
		MatchingBattleDeck = 19000, //累計ptイベント

		Mission = 1000, 	//ミッション画面
		
		FlappyEventTop = -1,			//フラッピーコンペイジイベントトップ画面
		PreparTraining = 21000,			//特訓（フラッピー）イベント編成画面
		FlightTraining = -1,			//特訓（フラッピー）イベントゲーム中画面
		ResultTraining = -1,			//特訓（フラッピー）イベント結果画面
		CollaborationEventTop = -1,		//コラボイベントトップ画面
		TrainingResult = -1,			//特訓終了画面

		CircleSearchTop = 1000, 	// サークル検索トップ
		CircleHome = 1000,			// マイサークルホーム
		CircleMenu = 31001,			// サークルメニュー
		CircleMembers = 31002,		// サークルメンバ一覧
		CircleFacilities = 31002,	// 拡張設備
		CircleLeaderAssign = 31002,	// リーダー交代
		CircleBulletinBoard = 31002,	// 掲示板

		/** 管理者情報通信イベント用 */
		CommunicationTop = -1,  //管理者情報通信イベントトップ画面
		CommunicationQuest = -1, //管理者情報通信クエスト開始確認

		/** チュートリアル関連 */
		TutorialStart = -1,				//チュートリアル
		TutorialLeaderSelect = -1,		//チュートリアルリーダー選択
		TutorialUserBattleExplain = -1,	//チュートリアルユーザーバトル画面
		TutorialCardCompositionExplain = -1,//チュートリアルカードコンポジション画面
		TutorialEnd = -1,				//チュートリアル終了

		/** 未登録エラー画面*/
		Maintenance = -1, //未登録エラー画面

		Debug = -1,
	}
	/// <summary>
	/// 戻る時に表示する画面名　全てのシーンを記しておくこと
	///
	///　インゲームシーンのみPush置き換えなし
	/// </summary>
	public enum SceneNames {
		/// <summary>
		/// Returned by getSceneName for a Scenes name with no member here, and what a -1 from
		/// BackScenesView turns into. It has no label entry. Values must stay distinct, because
		/// _setSceneNameList is filled with Add and two keys sharing a value would throw.
		/// </summary>
		None = -1,
		
		GameStartup = 0,
		Opening = 1,
		Title = 2,

		Home = 1000,
		CommonBoot = 1001,
		LoginBonusAnim = 1002,

		Present = 1100,

		Card = 2000,
		CardDeck = 2100,
		CardDeckSelectCard = 2101,
		CardDeckDefenseOrder = 2102,
		CardComposition = 2200,
		CardCompositionMaterial = 2201,
		CardCompositionAnim = 2202,
		CardCompositionResult = 2203,

		CardCompositionDx = 2204,
		CardCompositionLimitBreack = 2205,
		CardCompositionEvolution = 2206,
		CardCompositionMaterialDx = 2207,
		CardCompositionMaterialLimitBreack = 2208,

		CardEvolution = 2300,
		CardEvolutionAnim = 2301,
		CardEvolutionResult = 2302,

		CardLimitBreack = 2400,
		CardLimitBreackMaterial = 2401,
		CardLimitBreackAnim = 2402,
		CardLimitBreackResult = 2403,

		CardSale = 2500,
		CardBox = 2600,
		CardBook = 2700,

		Equipment = 2800,
		EquipmentBox = 2801,
		EquipmentComposition = 2802,
		EquipmentCompositionMaterial = 2803,
		EquipmentEvolution = 2804,
		EquipmentEvolutionResult = 2805,
		EquipmentSale = 2806,
		EquipmentTop = 2807,

		Gacha = 3000,
		GachaAnim = 3001,
		GachaResult = 3002,
		GachaDetail = 3003,

		PanelGachaAnim = 3100,
		BoardGameGacha = 3200,
		BoardGameGachaAnim = 3201,


		ScenarioTop = 4000,
		ScenarioCharacter = 4001,
		ScenarioCharacterEpisord = 4002,
		ScenarioEvent = 4003,
		ScenarioEventEpisord = 4004,
		ScenarioQuest = 4005,
		ScenarioQuestEpisord = 4006,
		ScenarioExecution = 4007,

		Quest = 5000,
		QuestAnim = 5001,
		QuestSelectStage = 5002,
		QuestResult = 5003,
		BossAnim = 5004,
		RaidResult = 5005,

		UserBattle = 6000,
		UserBattleSelectOpponent = 6001,
		UserBattleSelectSupport = 6002,
		UserBattleSelectDeck = 6003,
		UserBattleResult = 6004,
		UserBattleAnimStart = 6005,
		UserBattleAnimSelectCard = 6006,
		UserBattleAnimBattle = 6007,
		UserBattleAnimResult = 6008,
		UserBattleRankResult = 6009,

		Friend = 7000,
		FriendList = 7001,
		FriendApplyingList = 7002,
		FriendApprovalWaitList = 7003,
		UserSearch = 7100,

		Menu = 10000,
		HelpDetail = 10001,
		Shop = 11000,
		ExchangeShop = 11001,
		ExchangeShopEvent = 11002,
		ExchangeShopTicket = 11003,
		Item = 12000,
		ItemList = 12001,
		Support = 13000,
		Profile = 14000, 
		Purchase = 15000,
		PurchaseItem = 15001, //アイテム購入
		RivalHistory = 16000, //scenarioと同じ
		Prologue = 17000, //prologue
		TacticalSituation = 18000, //戦況
		AccumulatedPointsEventTop = 19000, //累計ポイントイベントトップ
		MatchingBattleDeck = 19001, //累計ポイントイベント
		Mission = 20000, 	//ミッション画面
		FlappyEventTop = 21000, //フラッピーコンペイジイベントトップ画面
		PreparTraining = 21001, //フラッピーコンペイジイベント準備画面
		FlightTraining = 21002, //フラッピーコンペイジイベントゲーム中画面
		ResultTraining = 21003, //フラッピーコンペイジイベント結果画面
		CollaborationEventTop = 22000, //コラボイベントトップ画面

		/** 管理者情報通信イベント用 */
		CommunicationTop = 23000, //管理者情報通信イベントトップ画面
		CommunicationQuest = 23001, //管理者情報通信クエスト開始確認

		/** サークルシステム用 */
		CircleSearchTop = 31000, //サークル検索トップ
		CircleHome = 31001, //マイサークルホーム
		CircleMenu = 31002, 	//サークルメニュー
		CircleMembers = 31003,		// サークルメンバ一覧
		CircleFacilities = 31004,	// 拡張設備
		CircleLeaderAssign = 31005,	// リーダー交代
		CircleBulletinBoard = 31006,	// 掲示板

		/** チュートリアル関連 */
		TutorialStart = 50000,				//チュートリアル
		TutorialLeaderSelect = 50001,		//チュートリアルリーダー選択
		TutorialUserBattleExplain =50002,	//チュートリアルユーザーバトル説明
		TutorialCardCompositionExplain =50003,	//チュートリアルカードコンポジション説明
		TutorialEnd = 50100,				//チュートリアル終了

		/** 未登録エラー画面*/
		Maintenance = 60000,

		Loading = 100000, //loading

		Debug = 999999,
		PurchaseTest = 1000000,
	}

	/// <summary>
	/// Label text per scene. Every lookup is guarded with ContainsKey, so a scene without an entry
	/// gets the fixed fallback text or a hidden object instead of an exception.
	/// </summary>
	private Dictionary<SceneNames, string> _setSceneNameList = new Dictionary<SceneNames, string>() {
		{SceneNames.Title				, "タイトル"},
		{SceneNames.Present				, DefsStr.Concept.PRESENT},
		{SceneNames.Card				, DefsStr.ConceptName.CARD},				
		{SceneNames.CardDeck			, DefsStr.Concept.TEAM_FORMATION},
		{SceneNames.CardDeckSelectCard	, DefsStr.ConceptName.CARD +"選択"},
		{SceneNames.CardDeckDefenseOrder, DefsStr.Concept.DEFENSE_ORDER + DefsStr.Concept.SETTING},
		{SceneNames.CardComposition		, DefsStr.ConceptName.CARD_SELECT},
		{SceneNames.CardCompositionMaterial, DefsStr.Concept.COMPOSITION_TARGET_SELECT},
		{SceneNames.CardCompositionResult, DefsStr.ConceptName.COMPOSITION + "結果"},
		
		{SceneNames.CardCompositionDx,DefsStr.ConceptName.CARD_SELECT},
		{SceneNames.CardCompositionLimitBreack,DefsStr.ConceptName.CARD_SELECT},
		{SceneNames.CardCompositionEvolution,DefsStr.ConceptName.CARD_SELECT},
		
		{SceneNames.CardCompositionMaterialDx,DefsStr.ConceptName.COMPOSITION_MATERIAL_SELECT},
		{SceneNames.CardCompositionMaterialLimitBreack,DefsStr.Concept.COMPOSITION_TARGET_SELECT},
		
		{SceneNames.CardEvolution		, DefsStr.ConceptName.CARD_EVOLUTION + "選択"},
		{SceneNames.CardEvolutionResult, DefsStr.ConceptName.CARD_EVOLUTION_CARD + "結果"},

		{SceneNames.CardLimitBreackResult, DefsStr.ConceptName.CARD_LIMITBREACK + "結果"},
		
		{SceneNames.CardSale			, DefsStr.ConceptName.CARD_SALE +DefsStr.Concept.CARD_SALE_TXT},

		{SceneNames.CardBox				, DefsStr.ConceptName.CARD + "一覧"},
		{SceneNames.CardBook			, DefsStr.Concept.ALBUM},

		{SceneNames.Equipment			, DefsStr.ConceptName.GRAVITY_SHOES + DefsStr.ConceptName.EQUIPMENT},
		{SceneNames.EquipmentTop		, DefsStr.ConceptName.GRAVITY_SHOES},
		{SceneNames.EquipmentBox		, DefsStr.ConceptName.EQUIPMENT_LIST},
		{SceneNames.EquipmentComposition, DefsStr.ConceptName.EQUIPMENT_SELECT},
		{SceneNames.EquipmentCompositionMaterial, DefsStr.ConceptName.COMPOSITION_MATERIAL_SELECT},
		{SceneNames.EquipmentEvolution	, DefsStr.ConceptName.EQUIPMENT_EVOLUTION + "選択"},
		{SceneNames.EquipmentEvolutionResult, DefsStr.ConceptName.EQUIPMENT_EVOLUTION_RESULT},
		{SceneNames.EquipmentSale		, DefsStr.ConceptName.EQUIPMENT_SALE +DefsStr.ConceptName.EQUIPMENT_SELECT},

		{SceneNames.Gacha				, DefsStr.ConceptName.GACHA + "一覧"},
		{SceneNames.GachaAnim			, DefsStr.ConceptName.GACHA},
		{SceneNames.GachaResult			, DefsStr.ConceptName.GACHA + "結果"},

		{SceneNames.ScenarioTop			, DefsStr.ConceptName.SCENARIO},
		{SceneNames.ScenarioCharacter	, DefsStr.ConceptName.SCENARIO_CHARACTER},
		{SceneNames.ScenarioCharacterEpisord, DefsStr.ConceptName.SCENARIO_CHARACTER},
		{SceneNames.ScenarioEvent		, DefsStr.ConceptName.SCENARIO_EVENT},
		{SceneNames.ScenarioEventEpisord, DefsStr.ConceptName.SCENARIO_EVENT},
		{SceneNames.ScenarioQuest		, DefsStr.ConceptName.SCENARIO_QUEST},
		{SceneNames.ScenarioQuestEpisord, DefsStr.ConceptName.SCENARIO_QUEST},

		{SceneNames.Quest				, DefsStr.ConceptName.QUEST + "一覧"},
		{SceneNames.QuestSelectStage	, "ステージ選択"},

		{SceneNames.UserBattle						, "ユーザーバトル"},
		{SceneNames.UserBattleSelectOpponent		, "対戦相手選択"},
		{SceneNames.UserBattleSelectSupport			, "サポーター選択"},
		{SceneNames.UserBattleSelectDeck			, "チーム選択"},

		{SceneNames.Friend				, DefsStr.Concept.FRIEND},
		{SceneNames.FriendList			, DefsStr.Concept.FRIEND_LIST},
		{SceneNames.FriendApplyingList	, DefsStr.Concept.FRIEND_APPLY_LIST},
		{SceneNames.FriendApprovalWaitList, DefsStr.Concept.FRIEND_APPROVAL_WAIT_LIST},
		{SceneNames.UserSearch			, DefsStr.Concept.USER_SEARCH},

		{SceneNames.Menu				, DefsStr.Concept.MENU},
		{SceneNames.HelpDetail			, DefsStr.Concept.HELP},
		{SceneNames.Shop				, DefsStr.Concept.SHOP},
		{SceneNames.ExchangeShop		, DefsStr.Concept.ITEM_EXCHANGE},
		{SceneNames.ExchangeShopEvent		, DefsStr.Concept.EVENT_EXCHANGE},
		{SceneNames.ExchangeShopTicket		, DefsStr.Concept.SAKURA_SELECTION},

		{SceneNames.CircleSearchTop		, DefsStr.Concept.CIRCLE_TOP_TEXT},
		{SceneNames.CircleHome			, DefsStr.ConceptName.CIRCLE_HOME},
		{SceneNames.CircleMenu			, DefsStr.Concept.CIRCLE_MENU},
		{SceneNames.CircleMembers		, DefsStr.Concept.CIRCLE_MEMMBERS},
		{SceneNames.CircleFacilities	, DefsStr.Concept.CIRCLE_FACILITIES},
		{SceneNames.CircleLeaderAssign	, DefsStr.Concept.CIRCLE_LEADER_ASSIGN},
		{SceneNames.CircleBulletinBoard	, DefsStr.Concept.CIRCLE_BULLETIN_BOARD},

		{SceneNames.Item				, DefsStr.Concept.ITEM},
		{SceneNames.ItemList			, DefsStr.Concept.ITEM_LIST},
		{SceneNames.Support				, DefsStr.Concept.SUPPORT},
		{SceneNames.Profile				, DefsStr.Concept.PROFILE},
		{SceneNames.Purchase			, DefsStr.Concept.PURCHASE},
		{SceneNames.PurchaseItem		,"アイテム購入"},

		{SceneNames.Loading				, "ローディング"},
		{SceneNames.RivalHistory		, DefsStr.Concept.RIVAL_HISTORY},
		{SceneNames.TacticalSituation	, DefsStr.Concept.TACTICALSITUATION},
		{SceneNames.AccumulatedPointsEventTop   , DefsStr.Concept.ACCUMULATE_EVENT_TOP},
		{SceneNames.MatchingBattleDeck   ,DefsStr.Concept.TEAM_OF_EVENT},
		{SceneNames.Mission            ,DefsStr.Concept.MISSION_BLADE},
		{SceneNames.PreparTraining     ,DefsStr.Concept.PLAYER_CHOISE_BLADE},
	};


	/// <summary>
	/// Root of the bar; checkNextScene(false), SetTitleActive and the last branch of
	/// changeNameTutorialClear hide it.
	/// </summary>
	[SerializeField]
	private GameObject _objSubTitle;

	/// <summary>
	/// Gets _onBackButtonBg or _offBackButtonBg depending on whether the back button is shown.
	/// </summary>
	[SerializeField]
	private Image _objSubTitleImage;

	/// <summary>
	/// Wired to backScene in initializationBackButton; shown or hidden per scene.
	/// </summary>
	[SerializeField]
	private Button _objBackButton;

	/// <summary>
	/// Label enabled only while the back button is visible.
	/// </summary>
	[SerializeField]
	private Text _objOnBackButtonSceneName;

	/// <summary>
	/// Label used while the back button is hidden; each branch that shows the bar enables exactly
	/// one of the two labels.
	/// </summary>
	[SerializeField]
	private Text _objOffBackButtonSceneName;

	/// <summary>
	/// Set only by initializationBackButton and null until it runs.
	/// </summary>
	private Sprite _onBackButtonBg;

	private Sprite _offBackButtonBg;

	private GameObject _grayObject;

    /// <summary>
    /// Prepares the backbutton..
    /// </summary>
    public void initializationBackButton()
    {
		// Array.Find returns null when no sprite has that name, leaving the image without a
		// sprite.
		Sprite[] sprites = Resources.LoadAll<Sprite>( DefsClient.AtlasPaths.MAIN_MENU_PATH );

		_onBackButtonBg = System.Array.Find ( sprites, sprite => (sprite.name).Equals( "title_bg_white" ) );

		// The off state reuses the same sprite, so only the button and the labels tell the two
		// states apart.
		_offBackButtonBg = _onBackButtonBg;


		// AddListener adds another handler on each call, so run this once per instance or one
		// click will run backScene several times.
		_objBackButton.onClick.AddListener(backScene);
        // The bar starts hidden until checkNextScene(true) or changeNextSceneName refreshes it.
        checkNextScene(false);
    }

	/// <summary>
	/// Skips the tutorial check: visibility still follows the recent scene, but the label comes
	/// from the caller's nextScene.
	/// </summary>
	public void changeNextSceneName(SceneNames nextScene)
	{
        changeNameTutorialClear(nextScene);
	}

    /// <summary>
    /// With true, the label names the recent scene itself; with false, the bar is only hidden.
    /// </summary>
    public void checkNextScene(bool isTutorialClear)
    {
        if (isTutorialClear)
        {
            // Throws ArgumentException if the recent name is not a Scenes member; getSceneName
            // then maps it by name.
            SceneManager.Scenes recentScene = (SceneManager.Scenes)(int)Enum.Parse(typeof(SceneManager.Scenes), SingletonMonoBehaviour<SceneManager>.Instance.getRecentSceneName());

            changeNameTutorialClear(this.getSceneName(recentScene));

        }
        else
        {
            changeNameNotTutorialClear();
        }
    }

	/// <summary>
	/// Special cases run first and return early; otherwise the target is a one-shot cached override
	/// or the scene that BackScenes assigns to the current one.
	/// </summary>
	private void backScene()
	{
		// Reinterprets the number stored under the current scene's name in BackScenes as a Scenes
		// value, so BackScenes holds each scene's back target; None means only the special cases
		// can act.
		SceneManager.Scenes _backScene = (SceneManager.Scenes)(int)Enum.Parse(typeof(SceneManager.BackScenes), SingletonMonoBehaviour<SceneManager>.Instance.getRecentSceneName());
		
		// The same name parsed in Scenes gives the current scene for the special cases.
		SceneManager.Scenes _nowScene = (SceneManager.Scenes)(int)Enum.Parse(typeof(SceneManager.Scenes), SingletonMonoBehaviour<SceneManager>.Instance.getRecentSceneName());
		
		// From Purchase or ItemList, a true EMPTY_PT flag sends the player to QuestAnim; a missing
		// or false flag falls through to the normal path.
		if(_nowScene == SceneManager.Scenes.Purchase || _nowScene == SceneManager.Scenes.ItemList)
        {
            // The null check must come first, because unboxing a missing entry to bool would
            // throw.
            if (Cache.getInstance().get(DefsCache.Temporary.EMPTY_PT) != null && (bool)Cache.getInstance().get(DefsCache.Temporary.EMPTY_PT))
            {
                //指定した画面のままscene移動
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.QuestAnim);

                // Cleared so the redirect happens once and later presses take the normal path.
                Cache.getInstance().set(DefsCache.Temporary.EMPTY_PT, false);

                return;
            }
        }
        else if(_nowScene == SceneManager.Scenes.CardComposition && CardCompositionCache.getCompoProcessType() == Defs.CompoProcessType.LimitBreakItem)
        {
            // In card composition with the LimitBreakItem process type, back leads to ItemList
            // instead of the BackScenes target.
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.ItemList);
            return;
        }

       
        // With no back target nothing is pushed, and a cached BACK_SCENE override stays in the
        // cache.
        if (_backScene != SceneManager.Scenes.None)
        {
        	//指定した画面のままscene移動
            if (Cache.getInstance().get(DefsCache.BackScene.BACK_SCENE) != null)
            {
                // A cached override beats the BackScenes target; the value must unbox as int.
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene((SceneManager.Scenes)(int)Cache.getInstance().get(DefsCache.BackScene.BACK_SCENE));

                // Removed right after use so the override applies to one press only.
                Cache.getInstance().remove(DefsCache.BackScene.BACK_SCENE);

            }
            else
            {
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(_backScene);

                // The target is compared with FadeImage members by name because they are different
                // enum types; these four targets start the API loading indicator, which
                // changeNameTutorialClear ends.
                if (_backScene.ToString() == SceneManager.FadeImage.Quest.ToString() ||
                        _backScene.ToString() == SceneManager.FadeImage.Scenario.ToString() ||
                        _backScene.ToString() == SceneManager.FadeImage.GachaDetail.ToString() ||
                        _backScene.ToString() == SceneManager.FadeImage.UserBattleSelectOpponent.ToString())
                {
                    SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();
                }
            }
		}
	}

    /// <summary>
    /// Three outcomes: the bar with a back button; the bar with a label only, or the whole object
    /// hidden when there is no label; or the bar hidden.
    /// </summary>
    private void changeNameTutorialClear(SceneNames nextScene)
    {
        // Ends the indicator that backScene starts for fade targets.
        SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();

        // For example, Home gives -1, so None and the later branches, while Present gives 1000 and
        // takes the first.
        SceneNames nowScene = (SceneNames)(int)Enum.Parse(typeof(BackScenesView), SingletonMonoBehaviour<SceneManager>.Instance.getRecentSceneName());
        // Shown up front; only the final else hides it again.
        _objSubTitle.SetActive(true);

        if (nowScene != SceneNames.None) {

            SceneManager.Scenes _backScene = (SceneManager.Scenes)(int)Enum.Parse(typeof(SceneManager.BackScenes), SingletonMonoBehaviour<SceneManager>.Instance.getRecentSceneName());

            // Groups as (target exists and is not Title) or (scene is Present or Friend), so
            // Present and Friend get a button even when their target is None or Title.
            if ((_backScene != SceneManager.Scenes.None) && (_backScene != SceneManager.Scenes.Title) ||
                    (SingletonMonoBehaviour<SceneManager>.Instance.getRecentSceneName() == SceneManager.Scenes.Present.ToString() ||
                            SingletonMonoBehaviour<SceneManager>.Instance.getRecentSceneName() == SceneManager.Scenes.Friend.ToString())
                ) {
                // Reactivates this object in case an earlier call deactivated it for a scene
                // without a label.
                gameObject.SetActive(true);
                _objSubTitleImage.sprite = _onBackButtonBg;
                _objBackButton.gameObject.SetActive(true);
                _objOnBackButtonSceneName.enabled = true;
                // A scene without an entry still shows the button, with the fallback text.
                _objOnBackButtonSceneName.text = !_setSceneNameList.ContainsKey(nextScene) ? "設定されておりません" : _setSceneNameList[nextScene];
                _objOffBackButtonSceneName.enabled = false;
            } else {

                _objSubTitleImage.sprite = _offBackButtonBg;
                _objBackButton.gameObject.SetActive(false);
                _objOnBackButtonSceneName.enabled = false;
                _objOffBackButtonSceneName.enabled = true;

                // With neither a button nor a label there is nothing to show, so this whole
                // object, not just the bar, is deactivated.
                if (_setSceneNameList.ContainsKey(nextScene)) {
                    gameObject.SetActive(true);
                    _objOffBackButtonSceneName.text = _setSceneNameList[nextScene];
                } else {
                    gameObject.SetActive(false);
                }
            }
        } else if (
            (nowScene == SceneNames.None && ((SingletonMonoBehaviour<SceneManager>.Instance.getRecentSceneName() == SceneManager.Scenes.CardCompositionResult.ToString()) ||
            (SingletonMonoBehaviour<SceneManager>.Instance.getRecentSceneName() == SceneManager.Scenes.CardLimitBreackResult.ToString()) ||
            (SingletonMonoBehaviour<SceneManager>.Instance.getRecentSceneName() == SceneManager.Scenes.CardEvolutionResult.ToString())))
        ) {
            // The three result scenes are -1 in BackScenesView yet get a label without a button;
            // after CardCompositionResult, checkNextScene(true) maps to
            // SceneNames.CardCompositionResult, which has an entry.
            _objSubTitleImage.sprite = _offBackButtonBg;
            _objBackButton.gameObject.SetActive(false);
            _objOnBackButtonSceneName.enabled = false;
            _objOffBackButtonSceneName.enabled = true;
            _objOffBackButtonSceneName.text = !_setSceneNameList.ContainsKey(nextScene) ? "設定されておりません": _setSceneNameList[nextScene];
        } else {
            // Any other -1 scene, such as Home or Title, hides the bar.
            _objSubTitle.SetActive(false);
        }
    }

    private void changeNameNotTutorialClear()
    {
        // Hides the bar only; the button and the labels keep their last state.
        _objSubTitle.SetActive(false);
    }

	private SceneNames getSceneName(SceneManager.Scenes scene )
	{
		// Maps by member name, not by number: Scenes.Gacha becomes SceneNames.Gacha whatever its
		// number, and an unknown name yields None, which has no label.
		return System.Enum.IsDefined(typeof(SceneNames),scene.ToString()) ? (SceneNames)(int)System.Enum.Parse(typeof(SceneNames),scene.ToString()) : SceneNames.None;
	}

	public void SetTitleActive(bool isActive)
	{
		// Toggles only the bar root; the button, the labels and this object's own active state are
		// unchanged.
		_objSubTitle.SetActive(isActive);
	}
}
