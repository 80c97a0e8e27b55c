/*
 * Holds the tutorial's fixed lookup tables, keyed by SceneManager.Scenes or by scenario-count key
 * strings, on a singleton MonoBehaviour. Its instance fields are reached through the singleton,
 * while END_KEY, NUMBER_FORMAT_ASSETBUNDLE and filterViewExplainAssetBundleNamesByScene are
 * static. The flow tables chain together: scenarioCountsByScenes, or
 * scenarioCountsSelectCharaIdByScenes plus a selected character id, turns a scene into a scenario
 * key; nextScenesByScenario turns that key into the following scene; and nextScenes gives a
 * scene's direct successor. For example, TutorialStart maps to COUNT01, whose next scene is
 * TutorialLeaderSelect, while nextScenes sends TutorialStart itself to ScenarioExecution. The
 * simple-tutorial tables give a scene a PlayerPrefs key and an int from simpleTutorialScenesRegId,
 * and the filter-view tables give each explained scene an image bundle, a sprite list and a text
 * list.
 */
using System.Collections.Generic;

/// <summary>
/// チュートリアル用情報定義.
/// </summary>
public class DefsTutorial : SingletonMonoBehaviour<DefsTutorial>
{
	// 終了用キー
	public static readonly int END_KEY = 0x000ED2B5;

	/// <summary>
	/// 抽選シーンから報酬画面処理
	/// </summary>
	public enum TutorialSelectCharaId
	{
		/// <summary>
		/// The values 1 to 4 are cast to int and used as the inner keys of
		/// scenarioCountsSelectCharaIdByScenes. An id with no entry, such as 0 or 5, is found in no
		/// inner dictionary, so the indexer throws KeyNotFoundException and TryGetValue returns
		/// false. For 1, TutorialLeaderSelect gives COUNT02, TutorialCardCompositionExplain gives
		/// COUNT08 and ScenarioCharacter gives COUNT13.
		/// </summary>
		Asuka = 1,//明日香・ペルルヴィータ
		/// <summary>
		/// Traced for 2: TutorialLeaderSelect gives COUNT03, and nextScenesByScenario sends COUNT03
		/// to GachaAnim. All four leader-select keys, COUNT02 to COUNT05, lead to GachaAnim, so the
		/// chosen character changes which scenario key is used but not the scene that follows it.
		/// </summary>
		Misaki = 2,//秋桜ミサキ
		/// <summary>
		/// Traced for 3: TutorialCardCompositionExplain gives COUNT10, which leads to
		/// CardEvolution. COUNT08 to COUNT11 all lead there, and nextScenes then sends
		/// CardEvolution on to CardEvolutionAnim.
		/// </summary>
		Mashiro = 3,//星ヶ丘マシロ
		/// <summary>
		/// Traced for 4: ScenarioCharacter gives COUNT16, which leads to TutorialEnd, and
		/// nextScenes sends TutorialEnd to CommonBoot. COUNT13 to COUNT16 all end at TutorialEnd. A
		/// fifth character would need an entry in each of the three inner dictionaries and a
		/// matching key in nextScenesByScenario.
		/// </summary>
		Rika = 4,//桜井リカ
	}

	/// <summary>
	/// チュートリアル画像アセットバンドル.
	/// </summary>
	public enum TutorialImgAssetBundle
	{
		/// <summary>
		/// Values start at 0 while the number in each name starts at 001, so each value is one less
		/// than its name number; tuto_img_005, for example, is 4. Formatting 4 with
		/// NUMBER_FORMAT_ASSETBUNDLE ("000") gives "004", and formatting 4 + 1 gives "005", so a
		/// name built from a value depends on whether that offset is added. This bundle belongs to
		/// TutorialUserBattleExplain, which has five sprite names and five texts.
		/// </summary>
		tuto_img_001 = 0,
		/// <summary>
		/// Used by TutorialScenarioExplain, which has one sprite, SCENARIO1, and one text;
		/// nextScenes sends that scene on to ScenarioCharacter.
		/// </summary>
		tuto_img_002 = 1,
		/// <summary>
		/// Used by TutorialCardCompositionExplain, whose two sprite entries are both
		/// CARD_COMPOSITION_EVOLUTION3. Its two texts are concatenated from DefsStr.ConceptName
		/// constants once, when the instance's field initializers run.
		/// </summary>
		tuto_img_003 = 2,
		/// <summary>
		/// Used by GachaResult, which has one sprite, GACHA1, and one text containing a rich-text
		/// color tag. GachaResult also maps to COUNT06 in scenarioCountsByScenes, which leads to
		/// TutorialUserBattleExplain.
		/// </summary>
		tuto_img_004 = 3,
		/// <summary>
		/// Used by UserBattleSelectSupport, which has three sprites paired with three texts;
		/// nextScenes reaches this scene from TutorialUserBattleExplain.
		/// </summary>
		tuto_img_005 = 4,
		/// <summary>
		/// Used by CardDeck, whose three sprite entries are all CARD_DECK1, matched by three texts.
		/// It has the PlayerPrefs key TUTORIAL_SIMPLE_CARD_DECK and the value 5 in
		/// simpleTutorialScenesRegId.
		/// </summary>
		tuto_img_006 = 5,
		/// <summary>
		/// Used by UserBattleSelectOpponent: six sprite names (OPPONENT1 twice, then 2 to 5)
		/// against six texts, with the value 4 in simpleTutorialScenesRegId. Every scene in both
		/// filter-view lists has as many sprite names as texts, so an index in one list matches the
		/// same index in the other.
		/// </summary>
		tuto_img_007 = 6,
		/// <summary>
		/// Used by ScenarioTop, which has three sprite entries, all SCENARIO_TOP1, and the value 2
		/// in simpleTutorialScenesRegId.
		/// </summary>
		tuto_img_008 = 7,
		/// <summary>
		/// Used by GachaDetail, whose sprites are GACHA_DETAIL1 twice and then GACHA_DETAIL2; its
		/// value in simpleTutorialScenesRegId is 1.
		/// </summary>
		tuto_img_009 = 8,
		/// <summary>
		/// Used by Quest, which has three sprite entries, all QUEST1, the key TUTORIAL_SIMPLE_QUEST
		/// and the value 6 in simpleTutorialScenesRegId.
		/// </summary>
		tuto_img_010 = 9,
		/// <summary>
		/// Used by Card, which has seven sprite entries (CARD1 to CARD4, with repeats) matched by
		/// seven texts, and the value 7 in simpleTutorialScenesRegId.
		/// </summary>
		tuto_img_011 = 10,
		tuto_img_012 = 11,
		/// <summary>
		/// Used by UserBattle, whose sprites are USER_BATTLE_SELECT_OPPONENT6 twice, with two
		/// texts. It has the PlayerPrefs key TUTORIAL_SIMPLE_USER_BATTLE but no entry in
		/// simpleTutorialScenesRegId, so looking it up there finds nothing.
		/// </summary>
		tuto_img_013 = 12,
		/// <summary>
		/// Used by AccumulatedPointsEventTop, which has the key TUTORIAL_SIMPLE_EVENT, the value 9
		/// in simpleTutorialScenesRegId, and the two sprites MATCHING_BATTLE1 and MATCHING_BATTLE2.
		/// </summary>
		tuto_img_014 = 13,
		/// <summary>
		/// Used by CircleSearchTop, which has the key TUTORIAL_SIMPLE_CIRCLE, the value 8 in
		/// simpleTutorialScenesRegId (listed after 9), and the sprites CIRCLE1 and CIRCLE2.
		/// </summary>
		tuto_img_015 = 14,
		/// <summary>
		/// Shared by CardComposition, CardSale and CardBox, which also share the PlayerPrefs key
		/// TUTORIAL_SIMPLE_EQUIPMENT and identical six-entry sprite and text lists; none of the
		/// three has an entry in simpleTutorialScenesRegId. Because the key is shared, a value
		/// stored under it reads back the same in all three scenes. A value may repeat across keys
		/// like this, but repeating a key in any of these collection initializers throws
		/// ArgumentException when the object is constructed.
		/// </summary>
		tuto_img_016 = 15,
	}

	/// <summary>
	/// チュートリアルチェックに送るtutorial_id（そのステップのシーン番号）.
	/// </summary>
	public enum ID
	{
		/// <summary>
		/// Its value is the int value of SceneManager.Scenes.CardEvolution, so it changes if that
		/// scene's number changes. CardEvolution is where COUNT08 to COUNT11 lead. The placeholder
		/// card below sets its limit-break count and friendship to the Defs maximums, matching the
		/// condition the card-composition text gives for evolution, and the placeholder
		/// battle-result friendship runs from 0 to 100.
		/// </summary>
		EQUIPMENT_EVOLUTION_BEFORE = (int)SceneManager.Scenes.CardEvolution,
	}

	// アセットバンドルの数字フォーマット
	public static readonly string NUMBER_FORMAT_ASSETBUNDLE = "000";

	/// <summary>
	/// 次のシーン.
	/// </summary>
	public readonly Dictionary<SceneManager.Scenes, SceneManager.Scenes> nextScenes = new Dictionary<SceneManager.Scenes, SceneManager.Scenes>()
	{
		{ SceneManager.Scenes.TutorialStart,SceneManager.Scenes.ScenarioExecution },
		{ SceneManager.Scenes.TutorialLeaderSelect,SceneManager.Scenes.ScenarioExecution },
		{ SceneManager.Scenes.GachaResult,SceneManager.Scenes.ScenarioExecution },
		{ SceneManager.Scenes.TutorialUserBattleExplain, SceneManager.Scenes.UserBattleSelectSupport },
		{ SceneManager.Scenes.UserBattleResult,SceneManager.Scenes.ScenarioExecution },
		{ SceneManager.Scenes.TutorialCardCompositionExplain,SceneManager.Scenes.ScenarioExecution },
		{ SceneManager.Scenes.CardEvolution,SceneManager.Scenes.CardEvolutionAnim },
		{ SceneManager.Scenes.CardEvolutionResult,SceneManager.Scenes.TutorialScenarioExplain },
		{ SceneManager.Scenes.TutorialScenarioExplain, SceneManager.Scenes.ScenarioCharacter },
		{ SceneManager.Scenes.ScenarioCharacter,SceneManager.Scenes.ScenarioExecution },
		{ SceneManager.Scenes.TutorialEnd, SceneManager.Scenes.CommonBoot }
	};
	/// <summary>
	/// シナリオ数による次のシーン.
	/// </summary>
	public readonly Dictionary<string, SceneManager.Scenes> nextScenesByScenario = new Dictionary<string, SceneManager.Scenes>()
	{
		{DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT01, SceneManager.Scenes.TutorialLeaderSelect},
		{DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT02, SceneManager.Scenes.GachaAnim},
		{DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT03, SceneManager.Scenes.GachaAnim},
		{DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT04, SceneManager.Scenes.GachaAnim},
		{DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT05, SceneManager.Scenes.GachaAnim},
		{DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT06, SceneManager.Scenes.TutorialUserBattleExplain},
		{DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT07, SceneManager.Scenes.TutorialCardCompositionExplain},
		{DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT08, SceneManager.Scenes.CardEvolution},
		{DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT09, SceneManager.Scenes.CardEvolution},
		{DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT10, SceneManager.Scenes.CardEvolution},
		{DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT11, SceneManager.Scenes.CardEvolution},
		{DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT12, SceneManager.Scenes.TutorialScenarioExplain},
		{DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT13, SceneManager.Scenes.TutorialEnd},
		{DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT14, SceneManager.Scenes.TutorialEnd},
		{DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT15, SceneManager.Scenes.TutorialEnd},
		{DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT16, SceneManager.Scenes.TutorialEnd}
	};
	/// <summary>
	/// 現在のシナリオNo
	/// </summary>
	public readonly Dictionary<SceneManager.Scenes, string> scenarioCountsByScenes = new Dictionary<SceneManager.Scenes, string>()
	{
		{SceneManager.Scenes.TutorialStart, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT01},
		{SceneManager.Scenes.GachaResult, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT06},
		{SceneManager.Scenes.UserBattleResult, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT07},
		{SceneManager.Scenes.CardEvolutionResult, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT12},
	};

	/// <summary>
	/// 現在のシナリオNo(キャラクター選択ガチャ用)
	/// </summary>
	public readonly Dictionary<SceneManager.Scenes, Dictionary<int, string>> scenarioCountsSelectCharaIdByScenes = new Dictionary<SceneManager.Scenes, Dictionary<int, string>>()
	{
		{SceneManager.Scenes.TutorialLeaderSelect, new Dictionary<int, string>()
		{
		{(int)TutorialSelectCharaId.Asuka, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT02},
		{(int)TutorialSelectCharaId.Misaki, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT03},
		{(int)TutorialSelectCharaId.Mashiro, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT04},
		{(int)TutorialSelectCharaId.Rika, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT05}}
		},
		{SceneManager.Scenes.TutorialCardCompositionExplain, new Dictionary<int, string>()
		{
		{(int)TutorialSelectCharaId.Asuka, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT08},
		{(int)TutorialSelectCharaId.Misaki, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT09},
		{(int)TutorialSelectCharaId.Mashiro, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT10},
		{(int)TutorialSelectCharaId.Rika, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT11}}
		},
		{SceneManager.Scenes.ScenarioCharacter, new Dictionary<int, string>()
		{
		{(int)TutorialSelectCharaId.Asuka, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT13},
		{(int)TutorialSelectCharaId.Misaki, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT14},
		{(int)TutorialSelectCharaId.Mashiro, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT15},
		{(int)TutorialSelectCharaId.Rika, DefsJsonKey.Tutorial.GetTutorialInit.SCENARIO_LIST_COUNT16}}
		}
	};

	/// <summary>
	/// 簡易説明を持つシーン.
	/// </summary>
	public readonly Dictionary<SceneManager.Scenes, Defs.PLAYER_PREFS_KEY> simpleTutorialScenesPlayerPrefsKey = new Dictionary<SceneManager.Scenes, Defs.PLAYER_PREFS_KEY>()
	{
		{ SceneManager.Scenes.GachaDetail,Defs.PLAYER_PREFS_KEY.TUTORIAL_SIMPLE_GACHADETAIL},
		{ SceneManager.Scenes.ScenarioTop,Defs.PLAYER_PREFS_KEY.TUTORIAL_SIMPLE_SCENARIOTOP},
		{ SceneManager.Scenes.UserBattle,Defs.PLAYER_PREFS_KEY.TUTORIAL_SIMPLE_USER_BATTLE},
		{ SceneManager.Scenes.UserBattleSelectOpponent,Defs.PLAYER_PREFS_KEY.TUTORIAL_SIMPLE_USER_BATTLE_SELECT_OPPONENT},
		{ SceneManager.Scenes.CardDeck,Defs.PLAYER_PREFS_KEY.TUTORIAL_SIMPLE_CARD_DECK},
		{ SceneManager.Scenes.Quest,Defs.PLAYER_PREFS_KEY.TUTORIAL_SIMPLE_QUEST},
		{ SceneManager.Scenes.Card,Defs.PLAYER_PREFS_KEY.TUTORIAL_SIMPLE_CARD},
		{ SceneManager.Scenes.AccumulatedPointsEventTop, Defs.PLAYER_PREFS_KEY.TUTORIAL_SIMPLE_EVENT},
		{ SceneManager.Scenes.CardComposition, Defs.PLAYER_PREFS_KEY.TUTORIAL_SIMPLE_EQUIPMENT},
		{ SceneManager.Scenes.CardBox, Defs.PLAYER_PREFS_KEY.TUTORIAL_SIMPLE_EQUIPMENT},
		{ SceneManager.Scenes.CardSale,Defs.PLAYER_PREFS_KEY.TUTORIAL_SIMPLE_EQUIPMENT},
		{ SceneManager.Scenes.CircleSearchTop,Defs.PLAYER_PREFS_KEY.TUTORIAL_SIMPLE_CIRCLE}
	};
	/// <summary>
	/// 簡易説明を持つシーンと、そののUniqueな番号.
	/// </summary>
	public readonly Dictionary<SceneManager.Scenes, int> simpleTutorialScenesRegId = new Dictionary<SceneManager.Scenes, int>()
	{
		{ SceneManager.Scenes.GachaDetail, 1 },
		{ SceneManager.Scenes.ScenarioTop, 2 },
		{ SceneManager.Scenes.UserBattleSelectOpponent, 4 },
		{ SceneManager.Scenes.CardDeck, 5 },
		{ SceneManager.Scenes.Quest, 6 },
		{ SceneManager.Scenes.Card, 7 },
		{ SceneManager.Scenes.AccumulatedPointsEventTop, 9 },
		{ SceneManager.Scenes.CircleSearchTop, 8 },
	};

	/// <summary>
	/// フィルタービュー説明アセットバンドル名.
	/// </summary>
	public static readonly Dictionary<SceneManager.Scenes, TutorialImgAssetBundle> filterViewExplainAssetBundleNamesByScene = new Dictionary<SceneManager.Scenes, TutorialImgAssetBundle>()
	{
		{ SceneManager.Scenes.TutorialUserBattleExplain,TutorialImgAssetBundle.tuto_img_001},
		{ SceneManager.Scenes.TutorialScenarioExplain,TutorialImgAssetBundle.tuto_img_002},
		{ SceneManager.Scenes.TutorialCardCompositionExplain,TutorialImgAssetBundle.tuto_img_003},
		{ SceneManager.Scenes.GachaResult,TutorialImgAssetBundle.tuto_img_004},
		{ SceneManager.Scenes.UserBattleSelectSupport,TutorialImgAssetBundle.tuto_img_005},
		{ SceneManager.Scenes.CardDeck,TutorialImgAssetBundle.tuto_img_006},
		{ SceneManager.Scenes.UserBattle,TutorialImgAssetBundle.tuto_img_013},
		{ SceneManager.Scenes.UserBattleSelectOpponent,TutorialImgAssetBundle.tuto_img_007},
		{ SceneManager.Scenes.ScenarioTop,TutorialImgAssetBundle.tuto_img_008},
		{ SceneManager.Scenes.GachaDetail,TutorialImgAssetBundle.tuto_img_009},
		{ SceneManager.Scenes.Quest,TutorialImgAssetBundle.tuto_img_010},
		{ SceneManager.Scenes.Card,TutorialImgAssetBundle.tuto_img_011},
		{ SceneManager.Scenes.AccumulatedPointsEventTop, TutorialImgAssetBundle.tuto_img_014},
		{ SceneManager.Scenes.CardComposition, TutorialImgAssetBundle.tuto_img_016},
		{ SceneManager.Scenes.CardSale, TutorialImgAssetBundle.tuto_img_016},
		{ SceneManager.Scenes.CardBox, TutorialImgAssetBundle.tuto_img_016},
		{ SceneManager.Scenes.CircleSearchTop,TutorialImgAssetBundle.tuto_img_015}
	};

	/// <summary>
	/// フィルタービュー説明画像名.
	/// </summary>
	public readonly Dictionary<SceneManager.Scenes, List<string>> filterViewExplainSpriteNamesByScene = new Dictionary<SceneManager.Scenes, List<string>>()
	{
		{ SceneManager.Scenes.TutorialUserBattleExplain, new List<string>()
		{
			DefsClient.TutorialUserBattleAtlasNames.TUTORIAL_USER_BATTLE_EXPLAIN1,
			DefsClient.TutorialUserBattleAtlasNames.TUTORIAL_USER_BATTLE_EXPLAIN2,
			DefsClient.TutorialUserBattleAtlasNames.TUTORIAL_USER_BATTLE_EXPLAIN3,
			DefsClient.TutorialUserBattleAtlasNames.TUTORIAL_USER_BATTLE_EXPLAIN4,
			DefsClient.TutorialUserBattleAtlasNames.TUTORIAL_USER_BATTLE_EXPLAIN5,}
		},
		{SceneManager.Scenes.UserBattleSelectSupport, new List<string>()
		{
			DefsClient.TutorialUserBattleAtlasNames.TUTORIAL_USER_BATTLE_SUPPORT1,
			DefsClient.TutorialUserBattleAtlasNames.TUTORIAL_USER_BATTLE_SUPPORT2,
			DefsClient.TutorialUserBattleAtlasNames.TUTORIAL_USER_BATTLE_SUPPORT3,}
		},
		{SceneManager.Scenes.GachaResult, new List<string>()
		{
			DefsClient.TutorialUserBattleAtlasNames.GACHA1,}
		},
		{SceneManager.Scenes.TutorialScenarioExplain, new List<string>()
		{
			DefsClient.TutorialUserBattleAtlasNames.SCENARIO1,}
		},
		{SceneManager.Scenes.TutorialCardCompositionExplain, new List<string>()
		{
			DefsClient.TutorialUserBattleAtlasNames.CARD_COMPOSITION_EVOLUTION3,
			DefsClient.TutorialUserBattleAtlasNames.CARD_COMPOSITION_EVOLUTION3,}
		},
		{SceneManager.Scenes.GachaDetail, new List<string>()
		{
			DefsClient.TutorialUserBattleAtlasNames.GACHA_DETAIL1,
			DefsClient.TutorialUserBattleAtlasNames.GACHA_DETAIL1,
			DefsClient.TutorialUserBattleAtlasNames.GACHA_DETAIL2,}
		},
		{SceneManager.Scenes.ScenarioTop, new List<string>()
		{
			DefsClient.TutorialUserBattleAtlasNames.SCENARIO_TOP1,
			DefsClient.TutorialUserBattleAtlasNames.SCENARIO_TOP1,
			DefsClient.TutorialUserBattleAtlasNames.SCENARIO_TOP1,}
		},
		{SceneManager.Scenes.UserBattle, new List<string>()
		{
			DefsClient.TutorialUserBattleAtlasNames.USER_BATTLE_SELECT_OPPONENT6,
			DefsClient.TutorialUserBattleAtlasNames.USER_BATTLE_SELECT_OPPONENT6}
		},
		{SceneManager.Scenes.UserBattleSelectOpponent, new List<string>()
		{
			DefsClient.TutorialUserBattleAtlasNames.USER_BATTLE_SELECT_OPPONENT1,
			DefsClient.TutorialUserBattleAtlasNames.USER_BATTLE_SELECT_OPPONENT1,
			DefsClient.TutorialUserBattleAtlasNames.USER_BATTLE_SELECT_OPPONENT2,
			DefsClient.TutorialUserBattleAtlasNames.USER_BATTLE_SELECT_OPPONENT3,
			DefsClient.TutorialUserBattleAtlasNames.USER_BATTLE_SELECT_OPPONENT4,
			DefsClient.TutorialUserBattleAtlasNames.USER_BATTLE_SELECT_OPPONENT5,}
		},
		{SceneManager.Scenes.CardDeck, new List<string>()
		{
			DefsClient.TutorialUserBattleAtlasNames.CARD_DECK1,
			DefsClient.TutorialUserBattleAtlasNames.CARD_DECK1,
			DefsClient.TutorialUserBattleAtlasNames.CARD_DECK1,}
		},
		{SceneManager.Scenes.Quest, new List<string>()
		{
			DefsClient.TutorialUserBattleAtlasNames.QUEST1,
			DefsClient.TutorialUserBattleAtlasNames.QUEST1,
			DefsClient.TutorialUserBattleAtlasNames.QUEST1,}
		},
		{SceneManager.Scenes.Card, new List<string>()
		{
			DefsClient.TutorialUserBattleAtlasNames.CARD1,
			DefsClient.TutorialUserBattleAtlasNames.CARD1,
			DefsClient.TutorialUserBattleAtlasNames.CARD2,
			DefsClient.TutorialUserBattleAtlasNames.CARD2,
			DefsClient.TutorialUserBattleAtlasNames.CARD3,
			DefsClient.TutorialUserBattleAtlasNames.CARD4,
			DefsClient.TutorialUserBattleAtlasNames.CARD4,}
		},
		{SceneManager.Scenes.AccumulatedPointsEventTop, new List<string>()
		{
			DefsClient.TutorialUserBattleAtlasNames.MATCHING_BATTLE1,
			DefsClient.TutorialUserBattleAtlasNames.MATCHING_BATTLE2,}
		},
		{SceneManager.Scenes.CardComposition, new List<string>()
		{
			DefsClient.TutorialUserBattleAtlasNames.EQUIP1,
			DefsClient.TutorialUserBattleAtlasNames.EQUIP2,
			DefsClient.TutorialUserBattleAtlasNames.EQUIP2,
			DefsClient.TutorialUserBattleAtlasNames.EQUIP3,
			DefsClient.TutorialUserBattleAtlasNames.EQUIP4,
			DefsClient.TutorialUserBattleAtlasNames.EQUIP5,}
		},
		{SceneManager.Scenes.CardBox, new List<string>()
		{
			DefsClient.TutorialUserBattleAtlasNames.EQUIP1,
			DefsClient.TutorialUserBattleAtlasNames.EQUIP2,
			DefsClient.TutorialUserBattleAtlasNames.EQUIP2,
			DefsClient.TutorialUserBattleAtlasNames.EQUIP3,
			DefsClient.TutorialUserBattleAtlasNames.EQUIP4,
			DefsClient.TutorialUserBattleAtlasNames.EQUIP5,}
		},
		{SceneManager.Scenes.CardSale, new List<string>()
		{
			DefsClient.TutorialUserBattleAtlasNames.EQUIP1,
			DefsClient.TutorialUserBattleAtlasNames.EQUIP2,
			DefsClient.TutorialUserBattleAtlasNames.EQUIP2,
			DefsClient.TutorialUserBattleAtlasNames.EQUIP3,
			DefsClient.TutorialUserBattleAtlasNames.EQUIP4,
			DefsClient.TutorialUserBattleAtlasNames.EQUIP5,}
		},
		{SceneManager.Scenes.CircleSearchTop, new List<string>()
		{
			DefsClient.TutorialUserBattleAtlasNames.CIRCLE1,
			DefsClient.TutorialUserBattleAtlasNames.CIRCLE2,}
		},
	};

	/// <summary>
	/// フィルタービュー説明テキスト.
	/// </summary>
	public readonly Dictionary<SceneManager.Scenes, List<string>> filterViewExplainTextsByScene = new Dictionary<SceneManager.Scenes, List<string>>()
	{
		{SceneManager.Scenes.TutorialUserBattleExplain, new List<string>()
		{
			"ユーザーバトルは5対5のチーム戦で先に3勝した方の勝ちとなります。",
			"ブイを1周する間に得点を相手よりより多く獲得しましょう！",
			"②③④の各ブイをタッチでポイントとなります。\nブイタッチで得られるのは3ポイントまでですのでドッグファイトで積極的に追加ポイントを狙いましょう！",
			"5人の中から対戦させたい選手を選ぶと試合がはじまります！",
			"コーチの指示でバトルの結果が変わりますよっ！"}
		},
		{SceneManager.Scenes.UserBattleSelectSupport, new List<string>()
		{
        "試合開始前にサポーターを選びましょう。\nここで選んだサポーターが試合に参戦してくれることがあります！",
		"バトル中に行動選択画面で、サポーターを参戦させることができます。\n1回の試合で呼べる回数は決まっているので注意してくださいね。\nフレンドになると呼べる回数が増えますよ。",
		"サポーターが参戦すると作戦の成功率が上がったりサポーターのパラメーターの一部が試合中の選手に上乗せされるという効果があります。",
		}
		},
		{SceneManager.Scenes.GachaResult, new List<string>()
		{
			"フレンドガチャでは、フレンドptを使って選手に出会ったり、トレーナーを獲得することができます。\n<color='red'>チュートリアルでは、フレンドptは消費されません。</color>"}
		},
		{SceneManager.Scenes.TutorialCardCompositionExplain, new List<string>()
		{
			DefsStr.ConceptName.CARD + "を" + DefsStr.ConceptName.CARD_EVOLUTION + "させましょう。\n" + DefsStr.ConceptName.CARD_EVOLUTION + "すると、ステータスが上がったり見た目が変わります。\n" + "また" + DefsStr.ConceptName.SCENARIO + "に新しいエピソードが解放される場合もあります。",
			DefsStr.ConceptName.CARD_EVOLUTION + "では、" + DefsStr.ConceptName.CARD_FRIEND_POINT_MAX+"になった" + DefsStr.ConceptName.CARD + "を専用" + DefsStr.ConceptName.ITEM + "で" + DefsStr.ConceptName.CARD_EVOLUTION + "させることができます。\n専用" + DefsStr.ConceptName.ITEM + "は" + DefsStr.ConceptName.QUEST + "で獲得することができます。",
		}
		},
		{SceneManager.Scenes.TutorialScenarioExplain, new List<string>()
		{
			"解放条件を満たすと、エピソードが解放されます。\nエピソードは"  + DefsStr.ConceptName.SCENARIO + "でみることができます。",
		}
		},
		{SceneManager.Scenes.GachaDetail, new List<string>()
		{
			"ガチャを引くと選手と獲得することができます。\nガチャは「レアガチャ」と「フレンドガチャ」の2つです",
			"レアガチャは虹ダイヤを消費して、\nレア以上の選手を獲得することができます",
			"フレンドガチャはフレンドptを消費して、\n選手や強化合成用のトレーナーを獲得できます",
		}
		},
		{SceneManager.Scenes.ScenarioTop, new List<string>()
		{
			"ダイアリーでは、選手とのエピソードだけでなく\nクエスト、イベントのエピソードを見ることができます",
			"選手とのエピソードはキャラクターエピソード\nから見ることができます",
			"条件を達成することにより、エピソードが解放されます",
		}
		},
		{SceneManager.Scenes.UserBattleSelectOpponent, new List<string>()
		{
			"ユーザーバトルとは特別トレーニング施設の\n特別ルールで行われる5対5のバトルです！\n",
			"5対5のチーム戦で3勝した方の勝利となります\n5人の中から対戦させたい選手を選ぶと試合が始まります！",
			"ブイを1周する間に相手よりも多く得点を\n獲得したら試合終了です",
			"ブイをタッチすることでポイントを獲得しましょう！\nしかしブイタッチで得られるのは3ポイントまでなので、\nドックファイトで積極的に追加ポイントを狙いましょう！",
			"サポーターを参戦させたり、\n選手の動きを指示することができます",
			"バトルに参加すると選手の親愛度があがります\n親愛度が上がると覚醒が可能になったり、\n特別エピソードが読めるようになります",
		}
		},
		{SceneManager.Scenes.CardDeck, new List<string>()
		{
			"チームは5人の選手で編成されます\nメイン設定をしているチームがバトルなどに参加するチームです",
			"メイン設定しているチームはホーム画面で表示されます",
			"チームはコスト上限内で編成することができます\nコスト上限を超えた編成はできません",
		}
		},
		{SceneManager.Scenes.Quest, new List<string>()
		{
			"クエストを行うことで経験値を獲得し\nコーチLvを上げることができます",
			"コーチLvが上げることにより、スタミナ、BP、コスト\nの最大値を上げることが可能です",
			"クエストを行うことでまれに覚醒アイテムを\n獲得することができます",
		}
		},
		{SceneManager.Scenes.Card, new List<string>()
		{
			"強化合成をすると、経験値を獲得できます\n経験値が一定値たまると選手のレベルが上がります",
			"強化合成する相手選手を選びましょう\n相手は最大10人選択できます\n選択した相手はいなくなってしまうので注意してください\n",
			"トレーナーと強化合成をすると、\n経験値を大量に獲得できます",
			"同じスタイルの選手同士で合成すると、\n獲得経験値がUPします",
			"同じ選手同士で限界突破することができます\n限界突破は1人の選手につき3回まで\n行うことができます",
			"限界突破MAXかつ親愛度MAXで選手を\n覚醒することができます",
			"覚醒すると新しいエピソードが解放されたり、\n見た目が変わる場合もあります",
		}
		},
		{SceneManager.Scenes.UserBattle, new List<string>()
		{
			"ユーザーバトルに勝利して、ランクptをゲット！\nランクptを増やして、ランクアップを目指そう！",
			"週間、月間それぞれの期間で獲得した\nランクptに応じて、ランキング順位が確定！\n上位入賞者には豪華報酬をプレゼント！",
		}
		},
		{SceneManager.Scenes.AccumulatedPointsEventTop, new List<string>()
		{
			 "マッチングバトルでは、イベント専用のチームを組むこと\nができます。",
			 "メインの選手５人それぞれに、アシスト選手を５人ずつセットでき、\n最大で３０人の選手を編成することができます。",
		}
		},
		{SceneManager.Scenes.CardComposition, new List<string>()
		{
			"選手にグラシュを装備すると、\n選手の各能力に、グラシュの能力がプラスされます",
			"ただし、選手は自分のレアリティと同等か、\n自分よりも低いレアリティのグラシュしか、\n装備することはできません",
			"その他にも、ファイタータイプのみ装備可能など、\nグラシュによって装備に制限がある場合があります",
			"強化合成をすると、経験値を獲得できます\n経験値が一定値たまるとグラシュのレベルが上がり、\n能力が強化されます",
			"同じグラシュ同士で限界突破することができます\n限界突破はひとつのグラシュにつき、\n3回まで行うことができます",
			"限界突破MAXの状態にすると、\nグラシュを進化させることができます。",
		}
		},
		{SceneManager.Scenes.CardBox, new List<string>()
		{
			"選手にグラシュを装備すると、\n選手の各能力に、グラシュの能力がプラスされます",
			"ただし、選手は自分のレアリティと同等か、\n自分よりも低いレアリティのグラシュしか、\n装備することはできません",
			"その他にも、ファイタータイプのみ装備可能など、\nグラシュによって装備に制限がある場合があります",
			"強化合成をすると、経験値を獲得できます\n経験値が一定値たまるとグラシュのレベルが上がり、\n能力が強化されます",
			"同じグラシュ同士で限界突破することができます\n限界突破はひとつのグラシュにつき、\n3回まで行うことができます",
			"限界突破MAXの状態にすると、\nグラシュを進化させることができます。",
		}
		},
		{SceneManager.Scenes.CardSale, new List<string>()
		{
			"選手にグラシュを装備すると、\n選手の各能力に、グラシュの能力がプラスされます",
			"ただし、選手は自分のレアリティと同等か、\n自分よりも低いレアリティのグラシュしか、\n装備することはできません",
			"その他にも、ファイタータイプのみ装備可能など、\nグラシュによって装備に制限がある場合があります",
			"強化合成をすると、経験値を獲得できます\n経験値が一定値たまるとグラシュのレベルが上がり、\n能力が強化されます",
			"同じグラシュ同士で限界突破することができます\n限界突破はひとつのグラシュにつき、\n3回まで行うことができます",
			"限界突破MAXの状態にすると、\nグラシュを進化させることができます。",
		}
		},
		{SceneManager.Scenes.CircleSearchTop, new List<string>()
		{
			"サークルに所属すると、他のユーザーと協力して遊ぶことが出来ます。\n仲間と共に、サークルを成長させよう！",
			"成長したサークルに所属していると、いろいろな恩恵が得られます！\nみんなで最強のサークルを目指そう！",
		}
		},
	};

	#region イニシャルカードに関する設定

	/// <summary>
	/// 仮のユーザーカードのカードID.
	/// </summary>
	public readonly int PRELACEMENT_USER_CARD_USER_CARD_ID = 1;
	/// <summary>
	/// 仮のユーザーカードのレベル.
	/// </summary>
	public readonly int RELACEMENT_USER_CARD_LEVEL = 1;
	/// <summary>
	/// 仮のユーザーカードのスキルレベル.
	/// </summary>
	public readonly int RELACEMENT_USER_CARD_SKILL_LEVEL = 1;
	/// <summary>
	/// 仮のユーザーカードのLB数.
	/// </summary>
	public readonly int RELACEMENT_USER_CARD_LIMIT_BREAK_CNT = Defs.CARD_LIMITBREAK_MAX_COUNT;
	/// <summary>
	/// 仮のユーザーカードのフレンドシップ
	/// </summary>
	public readonly int RELACEMENT_USER_CARD_FRIEND_SHIP = Defs.COMPO_EVOLUTION_USER_CARD_MAX_FRIEND_SHIP;
	/// <summary>
	/// 仮のユーザーカードのAttack強化成長個数
	/// </summary>
	public readonly int RELACEMENT_USER_CARD_ADD_ATTACK_COUNT = 0;
	/// <summary>
	/// 仮のユーザーカードのDefence強化成長個数
	/// </summary>
	public readonly int RELACEMENT_USER_CARD_ADD_DEFENSE_COUNT = 0;
	/// <summary>
	/// 仮のユーザーカードのHp強化成長個数
	/// </summary>
	public readonly int RELACEMENT_USER_CARD_ADD_HP_COUNT = 0;

	#endregion

	#region ユーザーバトルに関する設定

	/// <summary>
	/// 仮のユーザーバトル結果応答用カードのフレンドシップ+1
	/// </summary>
	public readonly int RELACEMENT_USER_BATTLE_RESULT_ST_FRIENDSHIP_PT1 = 0;

	/// <summary>
	/// 仮のユーザーバトル結果応答用カードのフレンドシップ+1
	/// </summary>
	public readonly int RELACEMENT_USER_BATTLE_RESULT_ED_FRIENDSHIP_PT1 = 100;
	#endregion
}
