using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene transitions of the game. Each scene is loaded by its enum name, and its root component
/// (a MonoBehaviourBase on the object named as the scene) is closed, opened and animated in turn.
/// The main menu and the back button live beside this object and outlast every scene.
/// </summary>
public class SceneManager : SingletonMonoBehaviour<SceneManager>
{
	/// <summary>
	/// Every scene; the name is the scene loaded, the value is the number that callers cast.
	/// </summary>
	public enum Scenes {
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
		DeckCardEquipHavingList = 2103,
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
		GachaExecution = 3004,
		BonusExecution = 3005,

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
		UserBattleAnimTop1 = 6010,
		UserBattleAnimTop2 = 6011,
		S6008 = 6012,

		Friend = 7000,
		FriendList = 7001,
		FriendApplyingList = 7002,
		FriendApprovalWaitList = 7003,
		UserSearch = 7100,

		Event = 8000,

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
		TrainingResult = 21004, //特訓終了画面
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
		TutorialScenarioExplain = 50004,	//チュートリアルシナリオ説明
		TutorialEnd = 50100,				//チュートリアル終了

		/** 未登録エラー画面*/
		Maintenance = 60000,

		Loading = 100000, //loading

		Debug = 999999,
		PurchaseTest = 1000000,
	
	}

	/// <summary>
	/// Back target of each scene, looked up by the current scene's name; None hides the back button.
	/// </summary>
	public enum BackScenes {
		GameStartup = Scenes.None,
		Opening = Scenes.None,
		Title = Scenes.None,

		Home = Scenes.None,
		CommonBoot = Scenes.None,
		LoginBonusAnim = Scenes.None,

		Present = Scenes.Home,

		Card = Scenes.Home,
		CardDeck = Scenes.Card,
		CardDeckSelectCard = Scenes.Card,
		CardDeckDefenseOrder = Scenes.Card,
		CardComposition = Scenes.Card,
		CardCompositionMaterial = Scenes.Card,
		CardCompositionAnim = Scenes.None,
		CardCompositionResult = Scenes.None,

		CardEvolution = Scenes.Card,
		CardEvolutionAnim = Scenes.None,
		CardEvolutionResult = Scenes.None,

		CardLimitBreack = Scenes.Card,
		CardLimitBreackMaterial = Scenes.Card,
		CardLimitBreackAnim = Scenes.None,
		CardLimitBreackResult = Scenes.None,

		CardSale = Scenes.Card,
		CardBox = Scenes.Card,
		CardBook = Scenes.Menu,

		Equipment = Scenes.Card,

		Gacha = Scenes.Home,
		GachaAnim = Scenes.None,
		GachaResult = Scenes.GachaDetail,
		GachaDetail = Scenes.None,

		PanelGachaAnim = Scenes.Home,
		BoardGameGacha = Scenes.GachaDetail,
		BoardGameGachaAnim = Scenes.None,

		ScenarioTop = Scenes.Home,
		ScenarioCharacter = Scenes.ScenarioTop,
		ScenarioCharacterEpisord = Scenes.ScenarioCharacter,
		ScenarioEvent = Scenes.ScenarioTop,
		ScenarioEventEpisord = Scenes.ScenarioEvent,
		ScenarioQuest = Scenes.ScenarioTop,
		ScenarioQuestEpisord = Scenes.ScenarioQuest,
		ScenarioExecution = Scenes.None,

		Quest = Scenes.Home,
		QuestSelectStage = Scenes.Quest,
		QuestAnim = Scenes.None,
		QuestResult = Scenes.None,
		RaidResult = Scenes.None,
		BossAnim = Scenes.None,

		UserBattle = Scenes.Home,
		UserBattleSelectOpponent = Scenes.UserBattle,
		UserBattleSelectSupport = Scenes.UserBattle,
		UserBattleSelectDeck = Scenes.UserBattle,
		UserBattleResult = Scenes.None,
		UserBattleAnimStart = Scenes.None,
		UserBattleAnimSelectCard = Scenes.None,
		UserBattleAnimBattle = Scenes.None,
		UserBattleAnimResult = Scenes.None,
		UserBattleRankResult = Scenes.None,

		Friend = Scenes.Home,
		FriendList = Scenes.Friend,
		FriendApplyingList = Scenes.Friend,
		FriendApprovalWaitList = Scenes.Friend,
		UserSearch = Scenes.Friend,

		Menu = Scenes.Home,
		HelpDetail = Scenes.Menu,
		Shop = Scenes.Menu,
		ExchangeShop = Scenes.Shop,
		Item = Scenes.Menu,
		ItemList = Scenes.Menu,
		Support = Scenes.Menu,
		Profile = Scenes.Menu,
		Purchase = Scenes.Menu,
		Loading = Scenes.None,
		RivalHistory = Scenes.Quest,
		
		Prologue = Scenes.None,
		TacticalSituation = Scenes.RivalHistory, // 戦況画面

		AccumulatedPointsEventTop = Scenes.None, //累計ptイベントトップ画面
		MatchingBattleDeck = Scenes.AccumulatedPointsEventTop, //累計ptイベント

		Mission = Scenes.Home, 	//ミッション画面
		
		FlappyEventTop = Scenes.None,			//フラッピーコンペイジイベントトップ画面
		PreparTraining = Scenes.FlappyEventTop,			//特訓（フラッピー）イベント編成画面
		FlightTraining = Scenes.None,			//特訓（フラッピー）イベントゲーム中画面
		ResultTraining = Scenes.None,			//特訓（フラッピー）イベント結果画面
		CollaborationEventTop = Scenes.None,		//コラボイベントトップ画面
		TrainingResult = Scenes.None,			//特訓終了画面

		CircleSearchTop = Scenes.Home, 	// サークル検索トップ
		CircleHome = Scenes.Home,			// マイサークルホーム
		CircleMenu = Scenes.CircleHome,			// サークルメニュー
		CircleMembers = Scenes.CircleMenu,		// サークルメンバ一覧
		CircleFacilities = Scenes.CircleMenu,	// 拡張設備
		CircleLeaderAssign = Scenes.CircleMenu,	// リーダー交代
		CircleBulletinBoard = Scenes.CircleMenu,	// 掲示板

		/** 管理者情報通信イベント用 */
		CommunicationTop = Scenes.None,  //管理者情報通信イベントトップ画面
		CommunicationQuest = Scenes.None, //管理者情報通信クエスト開始確認

		/** チュートリアル関連 */
		TutorialStart = Scenes.None,				//チュートリアル
		TutorialLeaderSelect = Scenes.None,		//チュートリアルリーダー選択
		TutorialUserBattleExplain = Scenes.None,	//チュートリアルユーザーバトル画面
		TutorialCardCompositionExplain = Scenes.None,//チュートリアルカードコンポジション画面
		TutorialEnd = Scenes.None,				//チュートリアル終了

		/** 未登録エラー画面*/
		Maintenance = Scenes.None, //未登録エラー画面

		Debug = Scenes.None,
	}

	/// <summary>
	/// Back targets whose screens load their data after the push, so the loading indicator shows.
	/// </summary>
	public enum FadeImage {
		Quest,
		Scenario,
		GachaDetail,
		UserBattleSelectOpponent,
	}

	[SerializeField]
	private MainMenu _objMainMenu;

	[SerializeField]
	private BackSceneButton _objBackButton;

	private MonoBehaviourBase _currentRoot;

	private List<Scenes> _sceneHistory = new List<Scenes>();

	private bool _hasNextScene;

	private Scenes _nextScene;

	private bool _tutorialClear;

	public MainMenu _ObjMainMenu { get { return _objMainMenu; } }

	public BackSceneButton _ObjBackButton { get { return _objBackButton; } }

	/// <summary>
	/// The scene whose root is open; it changes once the next scene is loaded.
	/// </summary>
	public Scenes _currentScene { get; private set; }

	/// <summary>
	/// True from a push until the last pushed scene has run its open animation.
	/// </summary>
	public bool _IsNowLoading { get; private set; }

	/// <summary>
	/// Read from the stored tutorial key until it is found set; delTutorialClearKey forgets it.
	/// </summary>
	public bool _isTutorialClear
	{
		get
		{
			if (!_tutorialClear)
			{
				_tutorialClear = EncryptPlayerPrefs.getString(Defs.PLAYER_PREFS_KEY.TUTORIAL_CLEAR) == DefsTutorial.END_KEY.ToString();
			}
			return _tutorialClear;
		}
	}

	public int _ActionPoint
	{
		get { return _objMainMenu._ActionPoint; }
		set { _objMainMenu._ActionPoint = value; }
	}

	public int _BattlePoint
	{
		get { return _objMainMenu._BattlePoint; }
		set { _objMainMenu._BattlePoint = value; }
	}

	public int _MoneyPoint
	{
		get { return _objMainMenu._MoneyPoint; }
		set { _objMainMenu._MoneyPoint = value; }
	}

	public int _PaidItemsPoint
	{
		get { return _objMainMenu._PaidItemsPoint; }
		set { _objMainMenu._PaidItemsPoint = value; }
	}

	private void Start()
	{
		_objBackButton.initializationBackButton();
	}

	public void delTutorialClearKey()
	{
		_tutorialClear = false;
	}

	/// <summary>
	/// A push made while another is running (as the boot scene pushes from its openScene) runs
	/// after it; of several such pushes the last one wins. Title and Maintenance cut the running
	/// change short (its open or close may wait on an API error for good), and the root it was
	/// opening or closing is not closed.
	/// </summary>
	public void pushScene(Scenes nextScene)
	{
		// A scene already loading or queued is not loaded twice (the battle skip pushes its result after the cut-in has).
		if (_IsNowLoading && nextScene == _nextScene) return;
		_nextScene = nextScene;
		_hasNextScene = true;
		if (_IsNowLoading && (nextScene == Scenes.Title || nextScene == Scenes.Maintenance))
		{
			StopAllCoroutines();
			_currentRoot = null;
			_IsNowLoading = false;
		}
		if (!_IsNowLoading)
		{
			StartCoroutine(changeScenes());
		}
	}

	/// <summary>
	/// Goes back to the scene pushed before the current one, or to Home when there is none.
	/// </summary>
	public void pushSceneByBackScene()
	{
		pushScene(_sceneHistory.Count < 2 ? Scenes.Home : _sceneHistory[_sceneHistory.Count - 2]);
	}

	public void reloadScene()
	{
		pushScene(getRecentScene());
	}

	/// <summary>
	/// Unknown or empty names give None.
	/// </summary>
	public static Scenes getScene(string sceneName)
	{
		Scenes scene;
		return !string.IsNullOrEmpty(sceneName) && Enum.TryParse(sceneName, out scene) ? scene : Scenes.None;
	}

	/// <summary>
	/// The last pushed scene, which is the one loading or open; None before the first push.
	/// </summary>
	public Scenes getRecentScene()
	{
		return _sceneHistory.Count == 0 ? Scenes.None : _sceneHistory[_sceneHistory.Count - 1];
	}

	public string getRecentSceneName()
	{
		return getRecentScene().ToString();
	}

	public IEnumerator userInformationApi()
	{
		yield return StartCoroutine(_objMainMenu.userInformationApi());
	}

	public void slideInMainMenu(bool isHeader = true, bool isFooter = true)
	{
		_objMainMenu.slideIn(isHeader, isFooter);
	}

	public void slideOutMainMenu(bool isHeader = true, bool isFooter = true)
	{
		_objMainMenu.slideOut(isHeader, isFooter);
	}

	public void setActiveMainMenu(bool isActive)
	{
		_objMainMenu.gameObject.SetActive(isActive);
	}

	public int getBattlePoint()
	{
		return _objMainMenu.getBattlePoint();
	}

	public void setBattlePoint(int battlePoint)
	{
		_objMainMenu.setBattlePoint(battlePoint);
	}

	private IEnumerator changeScenes()
	{
		_IsNowLoading = true;
		while (_hasNextScene)
		{
			_hasNextScene = false;
			yield return StartCoroutine(changeScene(_nextScene));
		}
		_IsNowLoading = false;
	}

	/// <summary>
	/// closeScene of the old root, loading overlay, load, openScene, overlay off, openAnimation.
	/// </summary>
	private IEnumerator changeScene(Scenes nextScene)
	{
		SingletonMonoBehaviour<SoundManager>.Instance.changeSceneSoundStop();
		if (_currentRoot != null)
		{
			yield return StartCoroutine(_currentRoot.closeScene(nextScene));
			_currentRoot.clearReferencePath();
		}

		addHistory(nextScene);
		yield return StartCoroutine(SingletonMonoBehaviour<Loading>.Instance._getSceneLoading.startLoading(nextScene));

		yield return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(nextScene.ToString());
		_currentScene = nextScene;
		_currentRoot = GameObject.Find(nextScene.ToString()).GetComponent<MonoBehaviourBase>();
		SingletonMonoBehaviour<SoundManager>.Instance.changeSceneBGM();

		yield return StartCoroutine(_currentRoot.openScene());
		// The header parses the scene name against its own table, which lists only the screens
		// that have a header.
		if (Enum.IsDefined(typeof(BackSceneButton.BackScenesView), nextScene.ToString()))
		{
			_objBackButton.checkNextScene(_isTutorialClear);
		}
		_objMainMenu.changeSelectMenu();

		yield return StartCoroutine(SingletonMonoBehaviour<Loading>.Instance._getSceneLoading.endLoading());
		yield return StartCoroutine(_currentRoot.openAnimation());
	}

	/// <summary>
	/// Pushing a scene already in the history goes back to it, dropping what came after.
	/// </summary>
	private void addHistory(Scenes scene)
	{
		int index = _sceneHistory.IndexOf(scene);
		if (0 <= index)
		{
			_sceneHistory.RemoveRange(index, _sceneHistory.Count - index);
		}
		_sceneHistory.Add(scene);
	}
}
