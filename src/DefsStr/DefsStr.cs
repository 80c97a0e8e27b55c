/*
 * Holds the game's fixed display text as static readonly strings, grouped by use: concept names,
 * popup titles, popup bodies, popup button labels, card sort and stat labels, input-sequence
 * labels and the navigator's lines. Many strings are built by joining others, mostly from
 * ConceptName, so changing a base name changes every string derived from it. NavigationText adds
 * lookup tables that go from a scene or a quest selection type to a line key, and from a key to
 * its line.
 */
using System.Collections.Generic;

namespace DefsStr
{
	/// <summary>
	/// Static fields initialize in textual order, so a derived field such as CARD_AND_GURASHU must
	/// stay below CARD and GURASHU. Placed above them, it would read null, and string concatenation
	/// would treat that part as empty.
	/// </summary>
	public class ConceptName
	{
		public static readonly string PLAYER = "コーチ";

		/// <summary>
		/// Holds the same text as PLAYER, but the two are separate fields and can be changed apart.
		/// </summary>
		public static readonly string PLAYER_OTHER = "コーチ";

		public static readonly string PLAYER_ACTION_PT = "スタミナ";

		public static readonly string PLAYER_BATTLE_PT = "BP";

		public static readonly string LEVEL = "Lv.";

		public static readonly string WALLER_ITEM = "虹ダイヤ";

		public static readonly string GACHA_POINT = "フレンドpt";

		public static readonly string GACHA_TICKET = "チケット";

		public static readonly string MONEY = "ゴールド";

		public static readonly string CARD = "選手";

		public static readonly string GURASHU = "グラシュ";

		/// <summary>
		/// Joins CARD and GURASHU with a middle dot.
		/// </summary>
		public static readonly string CARD_AND_GURASHU = CARD + "・" + GURASHU;

		public static readonly string BOX = "宿舎";

		public static readonly string CARD_SELECT = CARD + "選択";

		public static readonly string CARD_LIST = "名簿";

		public static readonly string COMPOSITION = "合成";

		public static readonly string COMPOSITION_MATERIAL_SELECT = "素材選択";

		/// <summary>
		/// Starts a chain: CARD_COMPOSITION feeds CARD_COMPOSITION_CARD and CARD_COMPOSITION_DX,
		/// which in turn feeds CARD_COMPOSITION_DX_CARD.
		/// </summary>
		public static readonly string CARD_COMPOSITION = "強化" + COMPOSITION;

		public static readonly string CARD_COMPOSITION_CARD = CARD_COMPOSITION + CARD;

		public static readonly string CARD_COMPOSITION_DX = "DX" + CARD_COMPOSITION;

		public static readonly string CARD_COMPOSITION_DX_CARD = CARD_COMPOSITION_DX + CARD;

		public static readonly string CARD_EVOLUTION = "覚醒";

		public static readonly string CARD_EVOLUTION_CARD = CARD_EVOLUTION + CARD;

		/// <summary>
		/// Starts from CARD_EVOLUTION, not CARD_COMPOSITION, and appends COMPOSITION after it.
		/// </summary>
		public static readonly string CARD_COMPOSITION_EVOLUTION = CARD_EVOLUTION + COMPOSITION;

		public static readonly string CARD_COMPOSITION_EVOLUTION_CARD = CARD_COMPOSITION_EVOLUTION + CARD;

		public static readonly string CARD_LIMITBREACK = "限界突破";

		public static readonly string CARD_SALE = "引退";

		public static readonly string CIRCLE_HOME = "サークルホーム";

		/// <summary>
		/// Same text as CARD_LIST.
		/// </summary>
		public static readonly string BOOK = "名簿";

		public static readonly string GACHA = "ガチャ";

		public static readonly string QUEST = "クエスト";

		public static readonly string RAID = "レイド";

		public static readonly string SCENARIO = "ダイアリー";

		public static readonly string SCENARIO_CHARACTER = "キャラエピソード";

		public static readonly string SCENARIO_EVENT = "イベントエピソード";

		public static readonly string SCENARIO_QUEST = "クエストエピソード";

		public static readonly string USER_BATTLE = "バトル";

		public static readonly string ITEM = "アイテム";

		public static readonly string SHOP = "ショップ";

		public static readonly string DECK_ORGANIZED = "チーム編成";

		/// <summary>
		/// Feeds CARDBOX_LIMIT_RELEASE below. PopupTitle.CARD_BOX_UPPER_LIMIT builds on CARD
		/// separately rather than on this field.
		/// </summary>
		public static readonly string CARDBOX_LIMIT = CARD + "上限";

		public static readonly string CARDBOX_LIMIT_RELEASE = CARDBOX_LIMIT + "解放";

		/// <summary>
		/// These two build on PLAYER_ACTION_PT and PLAYER_BATTLE_PT, so they follow any rename of
		/// those stat names.
		/// </summary>
		public static readonly string ITEM_ACTION_PT = PLAYER_ACTION_PT + "回復";

		public static readonly string ITEM_BATTLE_PT = PLAYER_BATTLE_PT + "回復";

		public static readonly string FRIEND = "フレンド";

		public static readonly string CARD_FRIEND_POINT = "親愛度";

		public static readonly string CARD_FRIEND_POINT_MAX = CARD_FRIEND_POINT + "MAX";

		public static readonly string WALLER_ITEM_COUNT_NAME = "個";

		public static readonly string GACHA_POINT_COUNT_NAME = "pt";

		public static readonly string ALBUM_COUNT_NAME = "枚";

		public static readonly string EQUIPMENT = "装備";

		/// <summary>
		/// Same text as GURASHU, but a separate field. TO_EQUIPMENT, EQUIPMENT_LIST and
		/// EQUIPMENT_SELECT build on this one, so editing GURASHU alone leaves them unchanged.
		/// </summary>
		public static readonly string GRAVITY_SHOES = "グラシュ";

		public static readonly string TO_EQUIPMENT = GRAVITY_SHOES + "選択";

		public static readonly string EQUIPMENT_SALE = "売却";

		public static readonly string EQUIPMENT_LIST = GRAVITY_SHOES + "一覧";

		/// <summary>
		/// Ends up with the same text as TO_EQUIPMENT.
		/// </summary>
		public static readonly string EQUIPMENT_SELECT = GRAVITY_SHOES + "選択";

		public static readonly string EQUIPMENT_EVOLUTION = "進化";

		public static readonly string EQUIPMENT_EVOLUTION_RESULT = "進化結果";
	}

	/// <summary>
	/// Reading a field here runs ConceptName's initializers first if they have not run yet.
	/// Cross-class references such as ConceptName.CARD are therefore already set when used.
	/// </summary>
	public class PopupTitle
	{
		public static readonly string COMMUNICATION_ERROR = "通信エラー";

		/// <summary>
		/// Holds the same text as PopupButtonText.TO_RETRY.
		/// </summary>
		public static readonly string TO_RETR = "リトライ";

		public static readonly string DATA_DOWNLOAD = "データダウンロード";

		public static readonly string DATA_UPDATE = "データ更新";

		public static readonly string VERSIONUP = "バージョンアップデータ";

		public static readonly string DATE_CHANGE = "日付変更";

		public static readonly string CARD_BOX_UPPER_LIMIT = ConceptName.CARD + "上限オーバー";

		public static readonly string CHECK = "確認";

		public static readonly string DEBUG = "デバッグ";
	}

	public class Skill
	{
		public static readonly string NONE_SKILL_NAME = "スキルなし";

		public static readonly string NONE_SKILL_EXPLANATION = string.Empty;
	}

	public class PopupText
	{
		/// <summary>
		/// Bodies embed \n to split each message over lines. COMMUNICATION_ERROR_RETRY and
		/// COMMUNICATION_ERROR_FATAL share their first line and differ only in the second.
		/// </summary>
		public static readonly string COMMUNICATION_ERROR_RETRY = "通信エラーが発生しました\nリトライしますか？";

		public static readonly string COMMUNICATION_ERROR_FATAL = "通信エラーが発生しました\nタイトル画面に戻ります";

		public static readonly string NEW_DATA_DOWNLOAD = "新しいデータがあります\nデータをダウンロードします";

		public static readonly string DATA_UPDATE = "データが更新されています\nゲームを再起動します";

		public static readonly string VERSIONUP = "アプリが更新されました\nストアよりダウンロードの上再起動してください\nストアで新しいバージョンのアプリが配信されていない場合は、時間を置いてから再度お試し下さい。誤ってアンインストールされた場合は、セーブデータは保持されません";

		public static readonly string DATE_CHANGE = "日付が変わりました\nタイトル画面に戻ります";

		/// <summary>
		/// These two messages share their text and differ only in the number in parentheses, (1) or
		/// (2).
		/// </summary>
		public static readonly string FAILD_DECODE_DATA = "ユーザーデータの登録に失敗しました(1)";

		public static readonly string FAILD_DECODE_KEY = "ユーザーデータの登録に失敗しました(2)";

		public static readonly string CONTINUE_ERROR_FATAL = "コンティニューに失敗しました。\nホーム画面に戻ります";

		/// <summary>
		/// Built from ConceptName.WALLER_ITEM, as are USE_WALLET_ITEM and BUY_WALLET_ITEM in
		/// PopupButtonText.
		/// </summary>
		public static readonly string WALLET_ITEM_NOT_ENOUGH = ConceptName.WALLER_ITEM + "が足りません";

		public static readonly string USERBATTLE_SKIP = "バトルをスキップしますか？";

		public static readonly string DEBUG = "デバッグ";
	}

	public class PopupButtonText
	{
		public static readonly string OK = "OK";

		public static readonly string CLOSE = "閉じる";

		public static readonly string CANCEL = "キャンセル";

		public static readonly string TO_TITLE = "タイトルへ";

		public static readonly string TO_RETRY = "リトライ";

		/// <summary>
		/// Reuses ConceptName.SHOP, so the button label and the concept name stay the same text.
		/// </summary>
		public static readonly string SHOP = ConceptName.SHOP;

		public static readonly string USE_WALLET_ITEM = ConceptName.WALLER_ITEM + "使用";

		public static readonly string USE_ITEM = ConceptName.ITEM + "使用";

		public static readonly string BUY_WALLET_ITEM = ConceptName.WALLER_ITEM + "購入";

		public static readonly string RETURN_HOME = "ホームへ戻る";

		public static readonly string RETURN_QUEST = "クエスト一覧に戻る";

		public static readonly string CHANGE = "変更する";

		public static readonly string DEBUG = "デバッグ";
	}

	/// <summary>
	/// Full-length sort labels: DESC and ASC for direction, plus one label per sort key.
	/// CardIconText below holds shorter forms of several of the same stats, such as AT for ATTACK
	/// and Lv for LEVEL.
	/// </summary>
	public class CardText
	{
		public static readonly string DESC = "降順";

		public static readonly string ASC = "昇順";

		public static readonly string LV = "LV";

		public static readonly string TOTAL = "総合値";

		public static readonly string ATTACK = "ATTACK";

		public static readonly string SPEED = "SPEED";

		public static readonly string RARE = "RARE";

		public static readonly string LEVEL = "LEVEL";

		public static readonly string ATTRIBUTE = "属性";

		public static readonly string CLOSENESS = "親密度";

		public static readonly string GETTIME = "入手順";
	}

	public class CardIconText
	{
		public static readonly string TOTAL = "総合値";

		public static readonly string ATTACK = "AT";

		public static readonly string SPEED = "SP";

		public static readonly string RARE = "RARE";

		public static readonly string LEVEL = "Lv";

		public static readonly string ATTRIBUTE = "属性";

		public static readonly string CLOSENESS = "親密度";
	}

	/// <summary>
	/// Labels for a sequence of direction inputs and A/B inputs, with SUCCESS and ERROR as the two
	/// outcome texts.
	/// </summary>
	public class SecretCommandText
	{
		public static readonly string UP_BUTTON = "↑";

		public static readonly string RIGHT_BUTTON = "→";

		public static readonly string DOWN_BUTTON = "↓";

		public static readonly string LEFT_BUTTON = "←";

		public static readonly string A_BUTTON = "A";

		public static readonly string B_BUTTON = "B";

		public static readonly string SUCCESS = "CONGRATULATIONS";

		public static readonly string ERROR = "ERROR";
	}

	public class NavigationText
	{
		/// <summary>
		/// Members without a value take the previous value plus one. None is 0, QuestRaidChoice is
		/// 21, QuestEventChoice is 22, ScenarioCharacter through ScenarioQuestEpisord are 51 to 56,
		/// and the tutorial keys are 101 to 103.
		/// </summary>
		public enum SerifKey
		{
			None,
			Card = 10,
			Quest = 20,
			QuestRaidChoice,
			QuestEventChoice,
			QuestSelectStage = 30,
			RivalHistory = 40,
			ScenarioTop = 50,
			ScenarioCharacter,
			ScenarioCharacterEpisord,
			ScenarioEvent,
			ScenarioEventEpisord,
			ScenarioQuest,
			ScenarioQuestEpisord,
			Shop = 70,
			Item = 80,
			Support = 90,
			Friend = 100,
			TutorialUserBattleExplain = 101,
			TutorialCardCompositionExplain,
			TutorialScenarioExplain
		}

		/// <summary>
		/// Listed out of enum order; a duplicate key in this initializer would throw while the
		/// class initializes. None, ScenarioCharacterEpisord and ScenarioQuestEpisord have no
		/// entry, so an indexer lookup for them throws KeyNotFoundException and TryGetValue returns
		/// false. ScenarioEvent and ScenarioEventEpisord share one line.
		/// </summary>
		public static readonly Dictionary<SerifKey, string> _serifDic = new Dictionary<SerifKey, string>
		{
			{
				SerifKey.Card,
				"チームの編成や選手を成長させましょう！"
			},
			{
				SerifKey.QuestSelectStage,
				"どのクエストを進めますか？"
			},
			{
				SerifKey.QuestRaidChoice,
				"現在出現中のライバルです！"
			},
			{
				SerifKey.RivalHistory,
				"ライバルとの勝負結果を確認しましょう！"
			},
			{
				SerifKey.Quest,
				"クエストを進めて、選手を育てましょう！"
			},
			{
				SerifKey.QuestEventChoice,
				"現在開催中のイベントクエストです！"
			},
			{
				SerifKey.ScenarioCharacter,
				"選手とのエピソードが見れます！"
			},
			{
				SerifKey.ScenarioTop,
				"解放条件を満たすとエピソードが解放されますよ！"
			},
			{
				SerifKey.Shop,
				"虹ダイヤの購入やスタミナ・BPの回復ができます！"
			},
			{
				SerifKey.Item,
				"アイテムの所持数を確認できます！"
			},
			{
				SerifKey.Support,
				"わからないことがあったら聞いてくださいね！"
			},
			{
				SerifKey.Friend,
				"フレンドをたくさん増やしましょう！"
			},
			{
				SerifKey.TutorialUserBattleExplain,
				"バトルですよ～！"
			},
			{
				SerifKey.TutorialCardCompositionExplain,
				"ん～悩みどころです！"
			},
			{
				SerifKey.TutorialScenarioExplain,
				"エピソードが解放されました！"
			},
			{
				SerifKey.ScenarioEvent,
				"イベントのエピソード見れます！見たいイベントを選んでください！"
			},
			{
				SerifKey.ScenarioEventEpisord,
				"イベントのエピソード見れます！見たいイベントを選んでください！"
			},
			{
				SerifKey.ScenarioQuest,
				"見たいエピソードを選んでください！"
			}
		};

		/// <summary>
		/// Its values are SerifKey members, the key type of _serifDic. Two of them,
		/// ScenarioCharacterEpisord and ScenarioQuestEpisord, have no line in _serifDic, and scenes
		/// not listed here have no key.
		/// </summary>
		public static readonly Dictionary<SceneManager.Scenes, SerifKey> _serifKeyFromScene = new Dictionary<SceneManager.Scenes, SerifKey>
		{
			{
				SceneManager.Scenes.Card,
				SerifKey.Card
			},
			{
				SceneManager.Scenes.Quest,
				SerifKey.Quest
			},
			{
				SceneManager.Scenes.QuestSelectStage,
				SerifKey.QuestSelectStage
			},
			{
				SceneManager.Scenes.ScenarioTop,
				SerifKey.ScenarioTop
			},
			{
				SceneManager.Scenes.ScenarioCharacter,
				SerifKey.ScenarioCharacter
			},
			{
				SceneManager.Scenes.ScenarioCharacterEpisord,
				SerifKey.ScenarioCharacterEpisord
			},
			{
				SceneManager.Scenes.ScenarioEvent,
				SerifKey.ScenarioEvent
			},
			{
				SceneManager.Scenes.ScenarioEventEpisord,
				SerifKey.ScenarioEventEpisord
			},
			{
				SceneManager.Scenes.ScenarioQuest,
				SerifKey.ScenarioQuest
			},
			{
				SceneManager.Scenes.ScenarioQuestEpisord,
				SerifKey.ScenarioQuestEpisord
			},
			{
				SceneManager.Scenes.Shop,
				SerifKey.Shop
			},
			{
				SceneManager.Scenes.Item,
				SerifKey.Item
			},
			{
				SceneManager.Scenes.Support,
				SerifKey.Support
			},
			{
				SceneManager.Scenes.Friend,
				SerifKey.Friend
			},
			{
				SceneManager.Scenes.RivalHistory,
				SerifKey.RivalHistory
			},
			{
				SceneManager.Scenes.TutorialUserBattleExplain,
				SerifKey.TutorialUserBattleExplain
			},
			{
				SceneManager.Scenes.TutorialCardCompositionExplain,
				SerifKey.TutorialCardCompositionExplain
			},
			{
				SceneManager.Scenes.TutorialScenarioExplain,
				SerifKey.TutorialScenarioExplain
			}
		};

		/// <summary>
		/// Picks a key by quest selection type. NormalQuest shares SerifKey.Quest with the Quest
		/// scene, while EventQuest and Rival get their own keys.
		/// </summary>
		public static readonly Dictionary<Torrenia.Fc.QuestSelection.SelectionType, SerifKey> _questSerifFromChoice = new Dictionary<Torrenia.Fc.QuestSelection.SelectionType, SerifKey>
		{
			{
				Torrenia.Fc.QuestSelection.SelectionType.NormalQuest,
				SerifKey.Quest
			},
			{
				Torrenia.Fc.QuestSelection.SelectionType.EventQuest,
				SerifKey.QuestEventChoice
			},
			{
				Torrenia.Fc.QuestSelection.SelectionType.Rival,
				SerifKey.QuestRaidChoice
			}
		};
	}
}
