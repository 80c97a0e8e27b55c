// The start: does the Unity player's part (shared/DESIGN.md) and no more. It starts the game server stand-in on
// loopback and points Defs.SERVER at it, keeps the phone's data in a folder under the user's home (the server's state in
// its subfolder server/, where Title's delete cache does not reach; a file maintenance.txt there puts the server in
// maintenance), fills the scene table, builds the GameStartup scene's persistent objects, pushes Title and runs
// frames. As the phone's screen and finger it reads lines (standard input, or the file given as argument):
//   show                 the scene, and the active objects that hold a text, a button, an input field or a slider, with their texts
//   tap NAME             invokes the onClick of the active button on the object NAME
//   call CLASS.METHOD    invokes a public method of the active component CLASS (as an inspector-wired event)
//   type NAME TEXT       fills the input field on NAME and ends the edit (or moves the slider on NAME to the value TEXT,
//                        or picks the option TEXT of the dropdown on NAME)
//   drag NAME DX         draws a finger across the object NAME by DX pixels (negative: to the left): begin drag, drag
//   wait N               runs N frames
//   hold NAME N          a finger held on the active object NAME for N frames: pointer down, N frames, pointer up
//   quit
// NAME is an object's name or the end of its path ("Popup/OkButton"); "NAME#2" takes the second match.
// Between commands it runs frames until the game is idle.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	/// <summary>Scene objects that the scene file held beside the root (the root's code finds them with GetComponent).</summary>
	static readonly Dictionary<string, Type[]> SceneExtras = new Dictionary<string, Type[]>
	{
		{ "CommonBoot", new[] { typeof(UserCreate) } },
		{ "TutorialEnd", new[] { typeof(UserCreate) } },
		{ "QuestAnim", new[] { typeof(QuestAnimPopUpManager), typeof(QuestBgManager), typeof(QuestProductionManager), typeof(QuestItemList), typeof(StageBossManager), typeof(RaidBossManager) } },
		{ "GachaDetail", new[] { typeof(GachaResources) } },

		// account and social

		// gacha, shop, items, stories

		// quests, bosses, raids

		// user battle, matching teams

		// events, Flappy Circus
		{ "AccumulatedPointsEventTop", new[] { typeof(EventAssetBundleManager) } }, // AccumulatedPointsEventTop.cs:87 takes it from its own object
		{ "FlightTraining", new[] { typeof(Torrenia.Fc.EffectRoot) } }, // the effects' roots (FlightTrainingView.cs:267), found as a singleton

		// circles
	};

	/// <summary>Scenes whose root class has another name: the draw animation, the collaboration event's top, the user battle's
	/// two entries after its start cut-in (Top1 with a round under way: the battle, Top2: the card choice); of the tutorial
	/// scenes without a class of their own, the explaining ones have the shared tutorial root (it shows the scene's help
	/// images), TutorialStart, which has none, the plain root.</summary>
	static readonly Dictionary<string, Type> SceneRoots = new Dictionary<string, Type>
	{
		{ "GachaExecution", typeof(GachaAnimation) },
		{ "CollaborationEventTop", typeof(Torrenia.Fc.CollaborationEvent.CollaborationEventScene) },
		{ "UserBattleAnimTop1", typeof(UserBattleAnimBattle) },
		{ "UserBattleAnimTop2", typeof(UserBattleAnimSelectCard) },
		{ "TutorialStart", typeof(MonoBehaviourBase) },
		{ "TutorialUserBattleExplain", typeof(TutorialMonoBehaviourBase) },
		{ "TutorialScenarioExplain", typeof(TutorialMonoBehaviourBase) },

		// account and social

		// gacha, shop, items, stories

		// quests, bosses, raids

		// user battle, matching teams

		// events, Flappy Circus

		// circles
	};

	/// <summary>Node prefabs whose class has another name (the node list's model names the class: LeftIconButton01 gets a CreateIconButtonModel).</summary>
	static readonly Dictionary<string, string> PrefabClasses = new Dictionary<string, string>
	{
		{ "BannerPrefab", "CreateBanner" }, { "LeftIconButton01", "CreateIconButton" }, { "WidthLongButton01", "CreateWidthLongButton" },
		{ "ItemUseRecovery", "ItemUseRecorvery" }, { "QuestStageNode", "CreateStageNode" }, { "ScenarioCharaSelectButton", "CreateScenarioCharaButton" },
		{ "LoginNomalViewNode", "CreateLoginNomalNode" }, { "LoginTotalViewNode", "CreateLoginTotalNode" }, { "EventRankingPlayerNode", "CreateEventRankingNode" },
		{ "EventRankingOtherNode", "CreateEventRankingNode" }, { "PopupGachaDetailText", "CreatePopupGachaDetailTextView" },
		{ "CreateCircleEventRankingRewardHeaderNode", "CreatCircleEventRewardHeaderNode" },

		// account and social

		// gacha, shop, items, stories

		// quests, bosses, raids

		// user battle, matching teams

		// events, Flappy Circus
		{ "CreatMatchingDailyPlayerNode", "CreatMatchingRaivalNode" }, { "CreatMatchingDailyOtherNode", "CreatMatchingRaivalNode" }, // their rows are CreatMatchingRaivalModels
		// the event top's popups: PopupManager takes their CreatePopup, then the subclass that the prefab held (PopupManager.cs:147-181)
		{ "ViewEventRankingView", "CreatePopupRanking" }, { "ViewMatchingEventRankingView", "CreatPopupMatchingRanking" }, { "ViewCircleEventRankingView", "CreatCircleEventRankPopup" },
		{ "ViewMatchingEventRaivalView", "CreatPopupMatchingRaival" }, { "ViewEventRewardView", "CreatePopupReward" },

		// circles
	};

	/// <summary>The scene files' slot lists: "Class.field" → how many slots that serialized list or array held, each the count
	/// the code implies (where it comes from beside it).</summary>
	static readonly Dictionary<string, int> Slots = new Dictionary<string, int>
	{
		// cards
		{ "CardBoxThumbnailScrollItemView._parentList", 6 }, // rows of 6: CardBoxModel.cs:94
		{ "CardBoxPopup._parentList", 10 }, // the selection limit: CardBox.cs:643
		{ "EquipmentBoxThumbnailScrollItemView._parentList", 6 }, // rows of 6: EquipmentBoxModel.cs:85
		{ "CardBookThumbnailScrollItemView._parentList", 6 }, // rows of 6: CardBookModel.cs:120
		{ "CardSaleThumbnailScrollItemView._parentList", 6 }, // rows of 6: CardSaleModel.cs:145
		{ "CardSalePopupScrollItemView.parentList", 5 }, // rows of 5: CardSalePopupModel.cs:35
		{ "CardCompositionThumbnailScrollItemView._parentList", 6 }, // rows of 6: CardCompositionModel.cs:104
		{ "CardCompositionMaterialPopup._parentList", 1 }, // the one card it is opened with: CardComposition.cs:253
		{ "EquipmentThumbnailScrollItemView._parentList", 6 }, // rows of 6: EquipmentModel.cs:104
		{ "CardDeckScrollItemView._parentList", 6 }, // rows of 6: iMax in CardDeckSelectModel.cs:188
		{ "CardDeckView._tabImageList", 5 }, { "CardDeckView._tabButton", 5 }, // teams A–E: DECK_MAX_DEFAULT "5", ApplicationDefinitions.cs:692
		{ "DeckView._thumbnailRoot", 5 }, // five cards a team: the team list's rows (GET_CARD_DECK_LIST), DeckInfo per team
		{ "CardDefenseDeckView._thumbnailList", 5 }, { "CardDefenseDeckView._leaderImage", 5 }, // five cards a team, new Image[5]: CardDefenseDeckView.cs:51
		{ "CardCompositionAnim._thumbnailList", 10 }, // the power up's material limit: cardCompositionMaterialLimitCount, Defs.cs:280
		{ "CardEvolutionView._itemThumbnailList", 1 }, { "CardEvolutionAnim._materialList", 1 }, // an evolution's material_list rows (GET_CARD_EVOLUTION_LIST: one item each)
		{ "EquipmentStatusView._prefabList", 3 }, // the row prefabs DEFAULT, DESCRIPTION, ENDLINE: prefabNameList, EquipmentStatusView.cs:72

		// account and social
		{ "MissionScrollItemView.rewardItemRoot", 4 }, { "MissionDetailView.rewardItemRoot", 4 }, // MissionModel.MissionRewardMax: MissionModel.cs:14
		{ "HelpMultiButtonScrollItemView.parentList", 2 }, // rows of 2: HelpListModel.cs:27
		{ "UserRankBadgeData.spriteList", 16 }, // the friend rows' rank badges, ranks 1..16: maxRank in UserBattleRankResultModel.cs:33
		{ "NormalLoginBonusPanel._loginItemList", 7 }, // a seven-stamp card, days 1..7: NormalLoginBonusInfo.cs:72, NormalLoginBonusPanel.cs:34
		{ "EventLoginBonusItemManager._weekItemParentList", 2 }, // two rows of seven: EventLoginBonusItemManager.cs:48,89

		// gacha, shop, items, stories

		// quests, bosses, raids

		// user battle, matching teams

		// events, Flappy Circus
		{ "AccumulatedPointsEventButtonManager._buttonList", 8 }, // a button for each ButtonAction (AccumulatedPointsEventButtonManager.cs:13)
		{ "SoundManager._BGM", 12 }, { "SoundManager._BGMLoop", 12 }, // a clip for each DefsSound.BGM, indexed by it (SoundManager.cs:543); the flight plays its stage's own clip
		{ "GameEditParams.scoreParams", 11 }, // an entry for each ScoreObject.Type (ScoreObjectManager.cs looks its type up)
		{ "ResultView.contentRoot", 4 }, // the four result rows (ResultView.cs: distance, bonus, score, high score)
		{ "ResultContentItemView.titleColors", 2 }, { "ResultContentItemView.spriteNames", 2 }, // one per ResultItemInfoType (ResultContentItemView.cs:43)

		// circles
	};

	/// <summary>Slots that each carried their own serialized value, their index: "Class.field" of the list → the slot's field.</summary>
	static readonly Dictionary<string, string> SlotIndex = new Dictionary<string, string>
	{
		{ "CardDefenseDeckView._thumbnailList", "_defenseOrder" }, // DefenseOrderThumbnail.cs:26, the orders 0..4
		// account and social

		// gacha, shop, items, stories

		// quests, bosses, raids

		// user battle, matching teams

		// events, Flappy Circus
		{ "AccumulatedPointsEventButtonManager._buttonList", "_action" }, // each button's ButtonAction, in the enum's order
		{ "GameEditParams.scoreParams", "type" }, // each entry's ScoreObject.Type, in the enum's order

		// circles
	};

	/// <summary>Fields whose object stood under a group of its own in the scene (the code switches the group: CardBox.cs:198).</summary>
	static readonly string[] Groups =
	{
		"CardBox._elementButton",

		// account and social

		// gacha, shop, items, stories

		// quests, bosses, raids

		// user battle, matching teams

		// events, Flappy Circus

		// circles
	};

	/// <summary>Fields that the scene pointed at an object another component above holds: "Class.field" → "Other.field".</summary>
	static readonly Dictionary<string, string> Shared = new Dictionary<string, string>
	{
		// account and social

		// gacha, shop, items, stories

		// quests, bosses, raids

		// user battle, matching teams

		// events, Flappy Circus
		{ "ObstacleObjectManager.fieldObjectPool", "FlightTrainingField.fieldObjectPool" }, { "ScoreObjectManager.fieldObjectPool", "FlightTrainingField.fieldObjectPool" }, // one pool: FlightTrainingField.cs:58 sets it up for both

		// circles
	};

	/// <summary>Fields whose object the scene held beside the component's own object, not under it: a confirmation that stays
	/// up while the popup that opened it closes.</summary>
	static readonly string[] Beside =
	{
		// account and social

		// gacha, shop, items, stories

		// quests, bosses, raids

		// user battle, matching teams

		// events, Flappy Circus
		"PausePopupView.confirmWindow", // the pause popup closes, then opens its retire confirmation (PausePopupView.cs:99)

		// circles
	};

	/// <summary>Fields whose object the scene held inactive: a popup that its Open shows (its Awake, and what that starts, waits for it).</summary>
	static readonly string[] Inactive =
	{
		// account and social

		// gacha, shop, items, stories

		// quests, bosses, raids

		// user battle, matching teams

		// events, Flappy Circus
		"FlappyEventTopView.rankingPopUpView", "FlappyEventTopView.rewardPopUpView", "CommunicationTopView.rewardPopUpView",
		"CollaborationEventView.rewardPopupView", // the dropdown's first value shows the list fetched before the open
		"CommunicationQuestView.talkView", "CommunicationQuestView.requireManualPopupView", // shown by their Open, hidden by their Close; their Initialize leaves them be
		"PausePopupView.confirmWindow", "ResultButtonView.retryConfirmView", // confirmations: ConfirmWindow.Open shows them, Close hides them

		// circles
	};

	/// <summary>What the GameStartup scene held; each stays loaded across scenes.</summary>
	static readonly Type[] GameStartup =
	{
		typeof(SoundManager), typeof(Loading), typeof(ApiManager), typeof(BackgroundManager), typeof(Torrenia.Fc.CommonObject),
		typeof(TutorialManager), typeof(DefsTutorial), typeof(TutorialCache), typeof(ScenarioCache), typeof(SceneManager), typeof(Torrenia.Fc.SpriteCacheManager),
	};

	public static int Main(string[] args)
	{
		// a HOME that does not exist yet is a new phone's: its folder is made, not left to the working directory
		string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile, Environment.SpecialFolderOption.DoNotVerify), ".cardgame");
		using (Start(folder))
		{
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			Settle();
			string line;
			while ((line = input.ReadLine()) != null && line.Trim() != "quit")
			{
				Console.WriteLine("> " + line);
				// as in Unity, an exception in a tapped button's handler is logged and the player goes on
				try { Command(line.Trim(), Console.Out); }
				catch (Exception e) { Debug.LogException(e is TargetInvocationException ? e.InnerException : e); }
				Settle();
			}
		}
		return 0;
	}

	/// <summary>Starts the server, sets the paths and the scene table, builds GameStartup and pushes Title.</summary>
	public static GameServer Start(string folder)
	{
		Directory.CreateDirectory(Path.Combine(folder, "server"));
		var server = new GameServer(Path.Combine(AppContext.BaseDirectory, "data"), Path.Combine(folder, "server", "server-state.json"));
		Defs.SERVER = server.Start();
		Application.persistentDataPath = folder;

		Type[] types = typeof(SceneManager).Assembly.GetTypes().Where(t => typeof(MonoBehaviourBase).IsAssignableFrom(t)).ToArray();
		foreach (string scene in Enum.GetNames(typeof(SceneManager.Scenes)))
		{
			Type root = types.FirstOrDefault(t => t.Name == scene) ?? types.FirstOrDefault(t => t.Name == scene + "Scene");
			if (root == null) SceneRoots.TryGetValue(scene, out root);
			if (root != null) EngineLoop.SceneTable[scene] = root;
		}
		// a node prefab holds the class named after it, with or without "Create" (or "Creat") before the name, or the one PrefabClasses names
		foreach (Type t in typeof(NodeObject).Assembly.GetTypes().Where(t => (typeof(NodeObject).IsAssignableFrom(t) || PrefabClasses.ContainsValue(t.Name)) && !t.IsAbstract))
		{
			string name = Regex.Replace(t.Name, "^Creat(e)?", "");
			foreach (string prefab in new[] { name, "Create" + name, "Creat" + name }.Concat(PrefabClasses.Where(p => p.Value == t.Name).Select(p => p.Key)))
				EngineLoop.PrefabTable[prefab] = t;
		}
		foreach (var slot in Slots) EngineLoop.SlotTable[slot.Key] = slot.Value;
		foreach (var index in SlotIndex) EngineLoop.SlotIndexTable[index.Key] = index.Value;
		EngineLoop.GroupTable.UnionWith(Groups);
		EngineLoop.InactiveTable.UnionWith(Inactive);
		EngineLoop.BesideTable.UnionWith(Beside);
		foreach (var shared in Shared) EngineLoop.SharedTable[shared.Key] = shared.Value;
		UnityEngine.SceneManagement.SceneManager.sceneLoaded -= AddSceneExtras;
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += AddSceneExtras;

		foreach (Type t in GameStartup)
			UnityEngine.Object.DontDestroyOnLoad(new GameObject(t.Name, t));
		SceneManager.Instance.pushScene(SceneManager.Scenes.Title);
		return server;
	}

	static void AddSceneExtras(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
	{
		Type[] extras;
		if (SceneExtras.TryGetValue(scene.name, out extras))
			foreach (Type t in extras) GameObject.Find(scene.name).AddComponent(t);
	}

	/// <summary>Runs frames until no scene is loading and no request is open (a few quiet frames in a row).</summary>
	public static void Settle(int maxFrames = 20000)
	{
		int quiet = 0;
		for (int i = 0; i < maxFrames && quiet < 10; i++)
		{
			EngineLoop.Step();
			bool busy = SceneManager.Instance._IsNowLoading || Loading.Instance._getApiLoading.IsLoading();
			quiet = busy ? 0 : quiet + 1;
			if (busy) Thread.Sleep(1);
		}
	}

	public static void Command(string line, TextWriter output)
	{
		string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0])
		{
			case "show":
				output.WriteLine("scene " + SceneManager.Instance._currentScene);
				foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
				{
					string texts = string.Join(" | ", go.GetComponents<Text>().Where(t => t.enabled).Select(t => t.text).Concat(go.GetComponents<InputField>().Select(f => "[" + f.text + "]"))
						.Concat(go.GetComponents<Slider>().Select(s => "<" + s.value.ToString(CultureInfo.InvariantCulture) + ">")).Where(s => !string.IsNullOrEmpty(s)));
					bool button = go.GetComponents<Button>().Length > 0;
					if (texts.Length > 0 || button)
						output.WriteLine(PathOf(go) + (button ? " (button)" : "") + (texts.Length > 0 ? ": " + texts : ""));
				}
				break;
			case "tap":
				Find(words[1], go => go.GetComponents<Button>().Length > 0, output)?.GetComponent<Button>().onClick.Invoke();
				break;
			case "type":
				GameObject typed = Find(words[1], go => go.GetComponents<InputField>().Length > 0 || go.GetComponents<Slider>().Length > 0 || go.GetComponents<Dropdown>().Length > 0, output);
				InputField field = typed?.GetComponents<InputField>().FirstOrDefault();
				Dropdown dropdown = typed?.GetComponents<Dropdown>().FirstOrDefault();
				if (field != null)
				{
					field.text = words.Length > 2 ? words[2] : "";
					field.onEndEdit.Invoke(field.text);
				}
				else if (dropdown != null)
				{
					int option = dropdown.options.FindIndex(o => o.text == (words.Length > 2 ? words[2] : ""));
					if (option < 0) output.WriteLine("no option " + (words.Length > 2 ? words[2] : ""));
					else dropdown.value = option;
				}
				else if (typed != null) typed.GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
				break;
			case "call":
				string[] names = words[1].Split('.');
				MonoBehaviour target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == names[0]);
				MethodInfo method = target?.GetType().GetMethods().FirstOrDefault(m => m.Name == names[1] && m.GetParameters().Length == 0);
				if (method == null) output.WriteLine("no active " + words[1]);
				else method.Invoke(target, null);
				break;
			case "drag":
				GameObject dragged = Find(words[1], go => go.GetComponents<IDragHandler>().Length > 0, output);
				if (dragged != null)
				{
					var pointer = new PointerEventData(null);
					foreach (IBeginDragHandler handler in dragged.GetComponents<IBeginDragHandler>()) handler.OnBeginDrag(pointer);
					pointer.position = new Vector2(float.Parse(words[2]), 0f);
					pointer.dragging = true;
					foreach (IDragHandler handler in dragged.GetComponents<IDragHandler>()) handler.OnDrag(pointer);
				}
				break;
			case "wait":
				EngineLoop.Run(int.Parse(words[1]));
				break;
			case "hold":
				GameObject held = Find(words[1], go => go.GetComponents<UnityEngine.EventSystems.IPointerDownHandler>().Length > 0, output);
				if (held != null)
				{
					var finger = new UnityEngine.EventSystems.PointerEventData(null);
					foreach (var handler in held.GetComponents<UnityEngine.EventSystems.IPointerDownHandler>()) handler.OnPointerDown(finger);
					EngineLoop.Run(int.Parse(words[2]));
					foreach (var handler in held.GetComponents<UnityEngine.EventSystems.IPointerUpHandler>()) handler.OnPointerUp(finger);
				}
				break;
			default:
				output.WriteLine("commands: show, tap NAME, call CLASS.METHOD, type NAME TEXT, drag NAME DX, wait N, hold NAME N, quit");
				break;
		}
	}

	static GameObject Find(string name, Func<GameObject, bool> has, TextWriter output)
	{
		int hash = name.LastIndexOf('#');
		int nth = hash > 0 ? int.Parse(name.Substring(hash + 1)) : 1;
		name = hash > 0 ? name.Substring(0, hash) : name;
		GameObject found = UnityEngine.Object.FindObjectsOfType<GameObject>().Where(go => has(go) && (go.name == name || PathOf(go).EndsWith("/" + name))).Skip(nth - 1).FirstOrDefault();
		if (found == null) output.WriteLine("no active " + name);
		return found;
	}

	static string PathOf(GameObject go)
	{
		return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
	}
}
