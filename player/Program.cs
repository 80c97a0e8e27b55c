// The start: does the Unity player's part (shared/DESIGN.md) and no more. It starts the game server stand-in at
// Defs.SERVER's address (GAME_SERVER, else loopback 8080), keeps the phone's data in a folder under the user's home (the server's state in
// its subfolder server/, where Title's delete cache does not reach; a file maintenance.txt there puts the server in
// maintenance), fills the scene table, builds the GameStartup scene's persistent objects, pushes Title and runs
// frames. As the phone's screen and finger it reads lines (standard input, or the file given as argument):
//   show                 the scene, and the active objects that hold a text, a button, an input field or a slider, with their texts
//   tap NAME             invokes the onClick of the active button on the object NAME
//   call CLASS.METHOD    invokes a public method of the active component CLASS (as an inspector-wired event)
//   type NAME TEXT       fills the input field on NAME and ends the edit (or moves the slider on NAME to the value TEXT,
//                        or picks the option TEXT, or the option of that number, of the dropdown on NAME)
//   drag NAME DX         draws a finger across the object NAME by DX pixels (negative: to the left): begin drag, drag
//   wait N               runs N frames
//   hold NAME N          a finger held on the active object NAME for N frames: pointer down, N frames, pointer up
//   quit
// NAME is an object's name or the end of its path ("Popup/OkButton"); "NAME#2" takes the second match ("CLASS#2" the
// second active component CLASS).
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
	/// <summary>Scene objects that the scene file held beside the root (the root's code finds them with GetComponent; a singleton,
	/// found by its type, gets an object of its own under the root).</summary>
	static readonly Dictionary<string, Type[]> SceneExtras = new Dictionary<string, Type[]>
	{
		{ "CommonBoot", new[] { typeof(UserCreate), typeof(TutorialManager) } },
		{ "TutorialEnd", new[] { typeof(UserCreate), typeof(InputField) } }, // and the name's input field (its text shows in _textName: Shared)
		{ "QuestAnim", new[] { typeof(QuestAnimPopUpManager), typeof(QuestBgManager), typeof(QuestProductionManager), typeof(QuestItemList), typeof(StageBossManager), typeof(RaidBossManager), typeof(QuestSerifManager) } },
		{ "GachaDetail", new[] { typeof(GachaResources), typeof(TutorialManager) } },

		// account and social
		// the tutorial's end destroys the lasting TutorialManager (TutorialEnd.cs:70); the screens that still ask for it held one of
		// their own, as do CommonBoot, GachaDetail and AccumulatedPointsEventTop above (while the lasting one lives, a copy destroys itself)
		{ "Title", new[] { typeof(TutorialManager) } }, { "Card", new[] { typeof(TutorialManager) } }, { "CardComposition", new[] { typeof(TutorialManager) } },
		{ "CardCompositionMaterial", new[] { typeof(TutorialManager) } }, { "CardBox", new[] { typeof(TutorialManager) } }, { "CardSale", new[] { typeof(TutorialManager) } },
		{ "Equipment", new[] { typeof(TutorialManager) } }, { "GachaResult", new[] { typeof(TutorialManager) } }, { "Quest", new[] { typeof(TutorialManager) } },
		{ "ScenarioTop", new[] { typeof(TutorialManager) } }, { "ScenarioCharacter", new[] { typeof(TutorialManager) } },
		{ "ScenarioCharacterEpisord", new[] { typeof(TutorialManager) } }, { "UserBattle", new[] { typeof(TutorialManager) } },
		{ "UserBattleSelectOpponent", new[] { typeof(TutorialManager) } }, { "CircleSearchTop", new[] { typeof(TutorialManager) } },

		// gacha, shop, items, stories

		// quests, bosses, raids
		{ "BossAnim", new[] { typeof(Torrenia.Fc.BossAnim.BossAnimAssetBundle) } },

		// user battle, matching teams
		{ "UserBattleAnimBattle", new[] { typeof(UserBattleAnimMap) } }, { "UserBattleAnimTop1", new[] { typeof(UserBattleAnimMap) } },

		// events, Flappy Circus
		{ "AccumulatedPointsEventTop", new[] { typeof(EventAssetBundleManager), typeof(TutorialManager) } }, // AccumulatedPointsEventTop.cs:87 takes it from its own object
		{ "FlightTraining", new[] { typeof(Torrenia.Fc.EffectRoot) } }, // the effects' roots (FlightTrainingView.cs:267), found as a singleton

		// circles
		{ "CircleLeaderAssign", new[] { typeof(Torrenia.Fc.Thumbnail.ThumbnailSpriteCache) } },
	};

	/// <summary>Scenes whose root class has another name: the draw animation, the collaboration event's top, the user battle's
	/// two entries after its start cut-in (Top1 with a round under way: the battle, Top2: the card choice); the tutorial's
	/// explaining scenes, without a class of their own, have the shared tutorial root (it shows the scene's help images).</summary>
	static readonly Dictionary<string, Type> SceneRoots = new Dictionary<string, Type>
	{
		{ "GachaExecution", typeof(GachaAnimation) },
		{ "CollaborationEventTop", typeof(Torrenia.Fc.CollaborationEvent.CollaborationEventScene) },
		{ "UserBattleAnimTop1", typeof(UserBattleAnimBattle) },
		{ "UserBattleAnimTop2", typeof(UserBattleAnimSelectCard) },
		{ "TutorialUserBattleExplain", typeof(TutorialMonoBehaviourBase) },
		{ "TutorialScenarioExplain", typeof(TutorialMonoBehaviourBase) },

		// cards
		{ "CardCompositionMaterial", typeof(Torrenia.Fc.CardCompositionMaterial.CardCompositionMaterialScene) }, // of its two roots, the one for cards and gear that the Torrenia CardComposition caches for; the global CardCompositionMaterial (cards only) stays built

		// account and social

		// gacha, shop, items, stories

		// quests, bosses, raids
		{ "BossAnim", typeof(Torrenia.Fc.BossAnim.BossAnimScene) }, // of the two roots, the one its callers' caches and next scenes meet: see Start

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
		{ "CheerHistoryNode", "CreateRivalHistoryNode" }, { "CheerRewardNode", "CreateRemunerationNode" }, // RivalHistory's rows of others' raids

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
		{ "CardCompositionMaterialPopup._parentList", 10 }, // the materials it shows, at most the power up's limit: cardCompositionMaterialLimitCount, Defs.cs:280 (CardComposition.cs:253 opens it with one)
		{ "CardCompositionMaterialThumbnailScrollItemView._parentList", 4 }, // rows of 4: CardCompositionMaterialModel.cs:129
		{ "EquipmentThumbnailScrollItemView._parentList", 6 }, // rows of 6: EquipmentModel.cs:104
		{ "CardDeckScrollItemView._parentList", 6 }, // rows of 6: iMax in CardDeckSelectModel.cs:188
		{ "CardDeckView._tabImageList", 5 }, { "CardDeckView._tabButton", 5 }, // teams A–E: DECK_MAX_DEFAULT "5", ApplicationDefinitions.cs:692
		{ "DeckView._thumbnailRoot", 5 }, // five cards a team: the team list's rows (GET_CARD_DECK_LIST), DeckInfo per team
		{ "CardDefenseDeckView._thumbnailList", 5 }, { "CardDefenseDeckView._leaderImage", 5 }, // five cards a team, new Image[5]: CardDefenseDeckView.cs:51
		{ "CardCompositionAnim._thumbnailList", 10 }, // the power up's material limit: cardCompositionMaterialLimitCount, Defs.cs:280
		{ "CardEvolutionView._itemThumbnailList", 1 }, { "CardEvolutionAnim._materialList", 1 }, // an evolution's material_list rows (GET_CARD_EVOLUTION_LIST, GET_USER_EQUIPMENT_EVO_LIST: one item each)
		{ "EquipmentStatusView._prefabList", 3 }, // the row prefabs DEFAULT, DESCRIPTION, ENDLINE: prefabNameList, EquipmentStatusView.cs:72

		// account and social
		{ "MissionScrollItemView.rewardItemRoot", Torrenia.Fc.Mission.MissionModel.MissionRewardMax }, { "MissionDetailView.rewardItemRoot", Torrenia.Fc.Mission.MissionModel.MissionRewardMax },
		{ "HelpMultiButtonScrollItemView.parentList", 2 }, // rows of 2: HelpListModel.cs:27
		{ "UserRankBadgeData.spriteList", 16 }, // the friend rows' rank badges, ranks 1..16: maxRank in UserBattleRankResultModel.cs:33
		{ "NormalLoginBonusPanel._loginItemList", 7 }, // a seven-stamp card, days 1..7: NormalLoginBonusInfo.cs:72, NormalLoginBonusPanel.cs:34
		{ "EventLoginBonusItemManager._weekItemParentList", 2 }, // two rows of seven: EventLoginBonusItemManager.cs:48,89

		// gacha, shop, items, stories
		{ "ShopButtonListItemView.parentList", 2 }, // rows of two: ShopButtonModel.cs:26
		{ "ScenarioCharacterScrollItemView._parentList", 3 }, // rows of three: ScenarioCharacterModel.cs:54
		{ "ExchangeItemNode._materialList", 2 }, { "ExchangeItemInformation._materialList", 2 }, // two materials shown: ExchangeItemNode.cs:112, ExchangeItemInformation.cs:70
		{ "InsufficientInformation._insufficientItemList", 2 }, { "AfterExchangeInformation._afterExchangeItemList", 2 }, // the same two: InsufficientInformation.cs:52
		{ "ExchangeInformation._exchangeMaterialInformationList", 2 }, // the two materials an item's list holds at most, as the rows above
		{ "SelectNumberExchangeItem._onNumberList", 3 }, { "SelectNumberExchangeItem._offNumberList", 3 }, // three digits: SelectNumberExchangeItem.cs:61,79

		// quests, bosses, raids
		{ "BattleAnimationView.playerImages", 5 }, { "BattleAnimationView.unitSkillImages", 5 }, { "BattleAnimationView.unitSkillNames", 5 }, // the boss fight's
		{ "BattleAnimationView.playersAnims", 5 }, { "BattleAnimationView.unitSkillAnims", 5 }, // five cards: BattleAnimationView.cs:69, UIView.cs:72
		{ "ContributePlayerResult._koumokuSprite", 2 }, // the user's own, others': ContributePlayerResult.cs:25/27
		{ "CreateResultPlayerData._bgSprite", 2 }, { "CreateResultPlayerData._friendButtonSprite", 2 }, // own/others, off/on: CreateResultPlayerData.cs:62/66, 101/105

		// user battle, matching teams
		{ "BattleHistoryScrollItemView.ranklist", 16 }, { "UserRankScrollItemView.rankList", 16 }, // a badge per rank, 1..maxRank: UserBattleRankResultModel.cs:33
		// one reward a rank, as the top names it (rank_info's reward_name × reward_num: UserBattleView.cs:91)
		{ "UserRankScrollItemView.itemNameObject", 1 }, { "UserRankScrollItemView.nameList", 1 }, { "UserRankScrollItemView.amountTextList", 1 },
		{ "UserBattleSelectDeck._tabList", 5 }, // teams 0..LIST_NUM_MAX (4): UserBattleSelectDeck.cs:168-174
		{ "BattleSelectDeck._objThumbnailList", 5 }, // five cards a team
		{ "UserBattleAnimSelectCard._playerCardList", 5 }, { "UserBattleAnimSelectCard._enemyCardList", 5 }, // five cards a side, five rounds: UserBattleAnimModel.cs:80
		{ "TeamResult._cardList", 5 }, // the team's five cards: TeamResultModel.cs:23
		{ "UserBattleAnimResult._roundResultInfoList", 5 }, // a panel per round, rounds 1..5: UserBattleAnimResult.cs:171
		{ "UserBattleAnimView._playerSpriteRenderer", 3 }, { "UserBattleAnimView._enemySpriteRenderer", 3 }, // FaceSpriteCount: UserBattleAnimView.cs:111
		{ "UserBattleAnimView._scoreSprite", 10 }, // a sprite per digit 0..9: UserBattleAnimView.cs:425
		{ "BehaviorSelectionManager._selectDogfightPointList", 3 }, { "BehaviorSelectionManager._selectBuoyTouchPointList", 3 }, // [0..2]: BehaviorSelectionManager.cs:214-234
		{ "BehaviorSelectionButtonAnimation._valueList", 3 }, // three digits: BehaviorSelectionButtonAnimation.cs:105-119
		{ "EntiretyGameBulletinBoardManager._playerPointList", 3 }, { "EntiretyGameBulletinBoardManager._enemyPointList", 3 }, // first to three wins: UserBattleAnimModel.cs:80
		// five entries a matching team: the main team's cards, each card's assist team (AssistDeckView.cs:85), all six in the popup
		{ "MatchingBattleDeckView._mainDeckIconList", 5 }, { "AssistDeckView._assistDeckIconList", 5 },
		{ "AllDeckView._mainDeck", 5 }, { "AllDeckView._assistDeck_1", 5 }, { "AllDeckView._assistDeck_2", 5 }, { "AllDeckView._assistDeck_3", 5 },
		{ "AllDeckView._assistDeck_4", 5 }, { "AllDeckView._assistDeck_5", 5 },
		{ "UserBattleView.SdList", 5 }, // the team's five cards (deck_info)

		// events, Flappy Circus
		{ "AccumulatedPointsEventButtonManager._buttonList", 8 }, // a button for each ButtonAction (AccumulatedPointsEventButtonManager.cs:13)
		{ "SoundManager._BGM", 12 }, { "SoundManager._BGMLoop", 12 }, // a clip for each DefsSound.BGM, indexed by it (SoundManager.cs:543); the flight plays its stage's own clip
		{ "GameEditParams.scoreParams", 11 }, // an entry for each ScoreObject.Type (ScoreObjectManager.cs looks its type up)
		{ "ResultView.contentRoot", 4 }, // the four result rows (ResultView.cs: distance, bonus, score, high score)
		{ "ResultContentItemView.titleColors", 2 }, { "ResultContentItemView.spriteNames", 2 }, // one per ResultItemInfoType (ResultContentItemView.cs:43)

		// circles
		{ "CircleSearchPopup.searchTypeButtons", 6 }, // a policy each: CircleSearchTopModel._searchTypeLabelList, CircleSearchTopModel.cs:31
		{ "CreateCircleView._policyButtons", 5 }, // SearchType 1..5 (index + 1): CreateCircleView.cs:42, SearchType.cs
		{ "CircleFacilityGroup._viewList", 3 }, // the loop bound: CircleFacilityGroup.cs:30
		{ "CircleInvestmentPopUp._consumedPlusButtonList", 3 }, { "CircleInvestmentPopUp._consumedMinusButtonList", 3 }, // ±1000, 10000, 100000: CircleInvestmentPopUp.cs:91
		{ "SelectPositionPopup.positionButtons", 4 }, // a CirclePositionButtonType each: SelectPositionPopup.cs:39
		{ "MemberSearchPopup.searchTypeButtons", 3 }, // a MemberInviteType each: MemberSearchPopup.cs:38
		{ "StampScrollItemView._stamps", 2 }, // two stamps a row: StampScrollItemView.cs:28
		{ "StampIconListView._iconViewList", 4 }, // groups 1..4: StampIconListView.cs:31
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

	/// <summary>Fields whose object stood under a group of its own in the scene (the code switches the group: CardBox.cs:198);
	/// "Class.field>other": under the object of the class's field other (the code switches that object).</summary>
	static readonly string[] Groups =
	{
		"CardBox._elementButton",
		"CardEvolutionView._notEnoughText>_objNotReachMaterial", // the shortage text, shown with its row (CardEvolutionView.cs:152, 336)
		"EquipmentStatusView._equippedCardName>_objEquippedCardView", // the card a gear is on, hidden with its frame for a gear on none (EquipmentStatusView.cs:455-466)
		"EquipmentStatusView._thumbnail>_objEquippedCardView", // that card's thumbnail, hidden with the same frame (EquipmentStatusView.cs:455-466)

		// account and social

		// gacha, shop, items, stories

		// quests, bosses, raids
		"QuestAnim.Header>_questHeader", // the header's gauges, hidden at the open and for a raid, shown by SetHeaderInfo (QuestAnim.cs:138, 731, 1143)
		// each gauge's slider and text, which the step's animation finds in the gauge's object (QuestAnim.cs:930-975)
		"QuestAnimHeader._gaugeStamina>_staminaObject", "QuestAnimHeader._staminaText>_staminaObject",
		"QuestAnimHeader._gaugeExp>_expObject", "QuestAnimHeader._expText>_expObject",
		"QuestAnimHeader._gaugeDegree>_degreeObject", "QuestAnimHeader._degreeText>_degreeObject",

		// user battle, matching teams

		// events, Flappy Circus

		// circles
		// a member row's buttons, shown by role: CircleMembersScrollItemView.cs:101
		"CircleMembersScrollItemView._expulsButton>_objButtons", "CircleMembersScrollItemView._takeoverButton>_objButtons", "CircleMembersScrollItemView.addPositionButton>_objButtons",
		"CircleEventInfo.lowTabText>lowTextObj", "CircleEventInfo.lowDisplayText>lowTextObj", // the next reward's row, off on the circle tab: CircleEventInfo.cs:71
	};

	/// <summary>Fields that the scene pointed at an object another component above holds: "Class.field" → "Other.field".</summary>
	static readonly Dictionary<string, string> Shared = new Dictionary<string, string>
	{
		// account and social
		{ "InputField.m_TextComponent", "TutorialEnd._textName" }, // the name typed shows in the Text that TutorialEnd reads (TutorialEnd.cs:30)

		// gacha, shop, items, stories

		// quests, bosses, raids

		// user battle, matching teams
		// the phase managers play on the scene's view, the one the battle gives the round's model (UserBattleAnimBattle.cs:157)
		{ "UserBattleAnimBattleFirstPhase._userBattleAnimView", "UserBattleAnimBattle._userBattleAnimView" },
		{ "UserBattleAnimBattleSecondPhase._userBattleAnimView", "UserBattleAnimBattle._userBattleAnimView" },
		{ "UserBattleAnimBattleThirdPhase._userBattleAnimView", "UserBattleAnimBattle._userBattleAnimView" },
		{ "UserBattleAnimBattleFourthPhase._userBattleAnimView", "UserBattleAnimBattle._userBattleAnimView" },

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
		// cards
		// the gear screens' empty text (CardBox.cs:160, CardSale.cs:62, CardComposition.cs:92): their scroll views show one only when the list is empty
		"CardBox._emptyText", "CardSale._emptyText", "CardComposition._emptyText",

		// account and social

		// gacha, shop, items, stories
		"BoardGameGachaView.rewardPopupView", // the rewards of the draw: the dropdown's first value shows them once they are registered

		// quests, bosses, raids

		// user battle, matching teams
		// the buttons that go on, which the code shows when there is somewhere to go: the round's result, the counted points
		"UserBattleAnimBattle._screenButton", "UserBattleRankResultView._screanButton", // UserBattleAnimBattle.cs:403, UserBattleRankResultView.cs:159
		"UserBattleRankResultView._rankUpAnimator", // the rank's cut-in, which StartCutInAnimation shows and CompleteRankAnimation hides

		// events, Flappy Circus
		"FlappyEventTopView.rankingPopUpView", "FlappyEventTopView.rewardPopUpView", "CommunicationTopView.rewardPopUpView",
		"CollaborationEventView.rewardPopupView", // the dropdown's first value shows the list fetched before the open
		"CommunicationQuestView.talkView", "CommunicationQuestView.requireManualPopupView", // shown by their Open, hidden by their Close; their Initialize leaves them be
		"PausePopupView.confirmWindow", "ResultButtonView.retryConfirmView", // confirmations: ConfirmWindow.Open shows them, Close hides them
		"AccumulatedPointsEventTop._objHowTo", // how to play: openHowToManager shows it, its close hides it (HowToManager.cs:41-66)

		// circles
	};

	/// <summary>What the scenes' animation clips did through their events when they ended: a state played (or a bool set true,
	/// for the transition it starts) → "Class.method" or "Class.method:argument", one per event. The receiver is the
	/// component of that class on the animator's object or one above it, else the first active one.</summary>
	static readonly Dictionary<string, string[]> ClipEvents = new Dictionary<string, string[]>
	{
		// cards
		// the team panel's way out (DeckView.OutAnimation sets "Out": DeckView.cs:180-186) ends in DeckView.EndAnimation, which
		// removes it; the state is the user battle's "Out" too, so its call stands on that line below

		// account and social

		// gacha, shop, items, stories
		// a page slid out removes itself (the gacha list's and its recommended cards' pages): MoveLaterallyAnimator.cs:171
		{ "MoveOutLeft", new[] { "MoveLaterallyAnimator.destroyObj" } }, { "MoveOutRight", new[] { "MoveLaterallyAnimator.destroyObj" } },

		// quests, bosses, raids

		// user battle, matching teams
		// the round's points come from its clips' events (UserBattleAnimBattle.cs:125-128, 423-441): a buoy touch one
		// (UserBattleAnimBattleFirstPhase.cs:242-252), a dogfight clip as many as its name says, as the skipped path adds them
		{ "BuoyTouch", new[] { "AnimationEventController.customEvent:addPointBuoyTouch" } },
		{ "DogFight_1Point_After_BuoyTouch", new[] { "AnimationEventController.customEvent:addPoint" } },
		{ "DogFight_1Point_After_Shortcut", new[] { "AnimationEventController.customEvent:addPoint" } },
		{ "DogFight_1Point_Left_To_Buoy", new[] { "AnimationEventController.customEvent:addPoint" } },
		{ "DogFight_1Point_Right_To_Buoy", new[] { "AnimationEventController.customEvent:addPoint" } },
		{ "DogFight_2Point_After_BuoyTouch", new[] { "AnimationEventController.customEvent:addPoint", "AnimationEventController.customEvent:addPoint" } },
		{ "DogFight_2Point_After_Shortcut", new[] { "AnimationEventController.customEvent:addPoint", "AnimationEventController.customEvent:addPoint" } },
		{ "DogFight_2Point_Left_To_Buoy", new[] { "AnimationEventController.customEvent:addPoint", "AnimationEventController.customEvent:addPoint" } },
		{ "DogFight_2Point_Right_To_Buoy", new[] { "AnimationEventController.customEvent:addPoint", "AnimationEventController.customEvent:addPoint" } },
		{ "Out", new[] { "BattleSelectDeck.EndAnimation", "DeckView.EndAnimation" } }, // the team view's way out ends in the next view: BattleSelectDeck.cs:191-211 (DeckView: cards)
		// the rank badge's clip changes the rank, then the cut-in follows: UserBattleRankResultAnimController.cs, UserBattleRankResultView.cs:166-185
		{ "RankUpAnim", new[] { "UserBattleRankResultAnimController.ChangeSpriteEvent" } },
		{ "RankDownAnim3", new[] { "UserBattleRankResultAnimController.ChangeSpriteEvent" } },

		// events, Flappy Circus

		// circles
	};

	/// <summary>Objects the code finds by the name the scene gave them: "Class.field" → that name (the blank is named after
	/// its field otherwise).</summary>
	static readonly Dictionary<string, string> Names = new Dictionary<string, string>
	{
		// account and social

		// gacha, shop, items, stories
		{ "EntryPointCreate._entryPointPrefab", "EntryPoint" }, // the first page dot, which a new count keeps: EntryPointCreate.cs:61,82

		// quests, bosses, raids

		// user battle, matching teams

		// events, Flappy Circus

		// circles
	};

	/// <summary>The data assets (ScriptableObjects) the scenes held: class → the values the asset set, as JSON, one asset a class.</summary>
	static readonly Dictionary<string, string> Assets = new Dictionary<string, string>
	{
		// events, Flappy Circus
		// a hit takes 150 to 200 HP (GameEditParams.cs:12-16, PlayerModel.cs:456-461); the card's cost (4 to 10) and stats (about 100
		// to 500) change its flight by the tooltips' ratios (PlayerEditParams.cs:59-75), the flight and the unit choice alike; its
		// hit circle (0.04, PlayerEditParams.cs:41) and the stage data's crevice (0.15 to 0.25) are in the blank 1×1 area's units
		{ "GameEditParams", """{ "damageValue": 150, "damageRange": 50 }""" },
		{ "PlayerEditParams", """{ "hit_radius": 0.04, "statusRatio": { "cost": 40, "attack": 0.0002, "defense": 0.01, "speed": 0.005, "technic": 0.005, "evade": 0.0002 } }""" },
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
		// the stand-in listens where Defs.SERVER points (GAME_SERVER, else loopback 8080): a URL saved in an earlier run still reaches it
		using (Start(folder, Defs.SERVER))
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

	/// <summary>Starts the server (at the address given, else on a free port), sets the paths and the scene table, builds GameStartup and pushes Title.</summary>
	public static GameServer Start(string folder, string address = null)
	{
		Directory.CreateDirectory(Path.Combine(folder, "server"));
		var server = new GameServer(Path.Combine(AppContext.BaseDirectory, "data"), Path.Combine(folder, "server", "server-state.json"));
		Defs.SERVER = server.Start(address);
		Application.persistentDataPath = folder;

		Type[] types = typeof(SceneManager).Assembly.GetTypes().Where(t => typeof(MonoBehaviourBase).IsAssignableFrom(t)).ToArray();
		foreach (string scene in Enum.GetNames(typeof(SceneManager.Scenes)))
		{
			// SceneRoots also picks between two roots of a scene: BossAnim's is Torrenia.Fc.BossAnim.BossAnimScene, which reads
			// the ids its callers cache (StageBossManager, RaidBossAlternativeView) and caches what QuestResult and RaidResult
			// read; the global BossAnim (the old engine's BattleGUIMgr) opens nothing and stays built
			Type root;
			if (!SceneRoots.TryGetValue(scene, out root))
				root = types.FirstOrDefault(t => t.Name == scene) ?? types.FirstOrDefault(t => t.Name == scene + "Scene");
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
		foreach (var name in Names) EngineLoop.NameTable[name.Key] = name.Value;
		foreach (var asset in Assets) EngineLoop.AssetTable[asset.Key] = asset.Value;
		Animator.clipEnded = ClipEnded;
		UnityEngine.SceneManagement.SceneManager.sceneLoaded -= AddSceneExtras;
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += AddSceneExtras;

		foreach (Type t in GameStartup)
			UnityEngine.Object.DontDestroyOnLoad(new GameObject(t.Name, t));
		// the scene wired each footer button _objXButton to MainMenu.changeSceneX (MainMenuFooter.cs:31/40)
		MainMenu menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
		MainMenuFooter footer = UnityEngine.Object.FindObjectOfType<MainMenuFooter>();
		foreach (FieldInfo f in typeof(MainMenuFooter).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(Button)))
		{
			MethodInfo change = typeof(MainMenu).GetMethod("changeScene" + Regex.Match(f.Name, "^_obj(\\w+)Button$").Groups[1].Value, Type.EmptyTypes);
			((Button)f.GetValue(footer)).onClick.AddListener(() => change.Invoke(menu, null));
		}
		SceneManager.Instance.pushScene(SceneManager.Scenes.Title);
		return server;
	}

	static void AddSceneExtras(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
	{
		GameObject root = GameObject.Find(scene.name);
		if (root == null) return;
		// the scene file tagged its root BaseScene (a popup's parent: RaidBossAlternativeView.cs:221)
		root.tag = "BaseScene";
		Type[] extras;
		if (SceneExtras.TryGetValue(scene.name, out extras))
			foreach (Type t in extras)
			{
				// a singleton, found by its type, sat on an object of its own (RaidBossManager destroys its own object,
				// RaidBossManager.cs:239); the others, which the root gets with GetComponent, on the root
				GameObject own = root;
				for (Type b = t; b != null && own == root; b = b.BaseType)
					if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(SingletonMonoBehaviour<>))
					{
						own = new GameObject(t.Name);
						own.transform.SetParent(root.transform);
					}
				own.AddComponent(t);
			}
	}

	static void ClipEnded(Animator animator, string state)
	{
		string[] calls;
		if (!ClipEvents.TryGetValue(state, out calls)) return;
		foreach (string call in calls)
		{
			string[] parts = call.Split(':'), names = parts[0].Split('.');
			Func<MonoBehaviour, bool> named = c => c.GetType().Name == names[0];
			MonoBehaviour target = null;
			for (Transform t = animator.transform; t != null && target == null; t = t.parent)
				target = t.GetComponents<MonoBehaviour>().FirstOrDefault(named);
			target = target ?? UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(named);
			target?.GetType().GetMethod(names[1]).Invoke(target, parts.Length > 1 ? new object[] { parts[1] } : null);
		}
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
					if (option < 0 && words.Length > 2 && int.TryParse(words[2], out int number) && number < dropdown.options.Count) option = number;
					if (option < 0) output.WriteLine("no option " + (words.Length > 2 ? words[2] : ""));
					else dropdown.value = option;
				}
				else if (typed != null) typed.GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
				break;
			case "call":
				string[] names = words[1].Split('.');
				string[] nth = names[0].Split('#');
				MonoBehaviour target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(c => c.GetType().Name == nth[0]).Skip(nth.Length > 1 ? int.Parse(nth[1]) - 1 : 0).FirstOrDefault();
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
