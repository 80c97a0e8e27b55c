using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Settings and constants shared by the whole game: the server addresses, the API header names,
/// the AES keys, the PlayerPrefs keys and the game's fixed values.
/// </summary>
public class Defs
{
	#region サーバー
	/// <summary>
	/// APIサーバー（スキームとホスト、末尾の/なし）。環境変数 GAME_SERVER があればそれ、無ければループバック。
	/// </summary>
	public static string SERVER = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:8080";
	/// <summary>ユーザー作成前のAPIサーバー</summary>
	public static string SERVER_BEFORE_USER_CREATE { get { return SERVER; } }
	/// <summary>この文字列を含むAPI指定は完成したURLとして扱う</summary>
	public static string SERVER_ACCESS_KEY { get { return SERVER; } }
	/// <summary>リソース（画像・アセットバンドル）のドメイン</summary>
	public static string RESOURCE_DOMAIN { get { return SERVER; } }
	/// <summary>決済に渡すAPIドメイン</summary>
	public static string API_DOMAIN { get { return SERVER; } }
	/// <summary>WebViewで開くサイト</summary>
	public static string WEBVIEW_SITE_URL { get { return SERVER + "/web/"; } }
	/// <summary>外部ブラウザで開くサイト</summary>
	public static string OPEN_URL { get { return SERVER + "/web/"; } }
	/// <summary>通信のタイムアウト秒</summary>
	public static readonly float WWW_TIMEOUT_SEC = 30f;
	#endregion

	#region APIヘッダー
	public static readonly string API_HEADER_KEY_X_AUTH_CODE = "X-Auth-Code";
	public static readonly string API_HEADER_KEY_X_AUTH_TOKEN = "X-Auth-Token";
	public static readonly string API_HEADER_KEY_X_APP_PLATFORM = "X-App-Platform";
	public static readonly string API_HEADER_KEY_X_APP_VERSION = "X-App-Version";
	public static readonly string API_HEADER_KEY_X_BOOT_VER = "X-Boot-Ver";
	#endregion

	#region アプリ
	public static readonly string APP_PLATFORM = "android";
	/// <summary>先頭1文字はプラットフォーム、表示はそれ以降</summary>
	public static readonly string APP_VER_CODE = "a1.0.0";
	#endregion

	#region 暗号鍵
	/// <summary>API通信用AESキー（32文字）</summary>
	public static readonly string AES_KEY = "Z6itq4OJLXtXtpsZZRuPUn9xRIHBrrao";
	/// <summary>API通信用AES初期化ベクトル（32文字）</summary>
	public static readonly string AES_IV = "wkIVW30tfoLIXpfQTMW0h7C3v9ZFVan0";
	/// <summary>PlayerPrefs用AESキー（32文字）</summary>
	public static readonly string PLAYER_PREFS_AES_KEY = "74jYZe5XA5U9veqcE1h9r0NCBiYWRgxw";
	/// <summary>PlayerPrefs用AES初期化ベクトル（32文字）</summary>
	public static readonly string PLAYER_PREFS_AES_SIV = "49nkYpZz2tsUJtgeVpfkCUrcwtXvWcvs";
	/// <summary>ストア送信用AESキー（32文字）</summary>
	public static readonly string STORE_KEY = "DgHeI3DONfSUm0o4fnsgeaC0MhUyFr5n";
	#endregion

	/// <summary>
	/// EncryptPlayerPrefs（暗号化して保存）で使うキー
	/// </summary>
	public enum PLAYER_PREFS_KEY
	{
		None,
		TUTORIAL_CLEAR,
		TUTORIAL_SIMPLE_CARD,
		TUTORIAL_SIMPLE_CARD_DECK,
		TUTORIAL_SIMPLE_CIRCLE,
		TUTORIAL_SIMPLE_EQUIPMENT,
		TUTORIAL_SIMPLE_EVENT,
		TUTORIAL_SIMPLE_GACHADETAIL,
		TUTORIAL_SIMPLE_QUEST,
		TUTORIAL_SIMPLE_SCENARIOTOP,
		TUTORIAL_SIMPLE_USER_BATTLE,
		TUTORIAL_SIMPLE_USER_BATTLE_SELECT_OPPONENT,
		CARD_SORT_KEY,
		CARD_DESCENDING_KEY,
		BRILABEX_PLAYER_DECK,
		BRILABEX_ENEMY_DECK,
		USER_BATTLE_ID,
		USER_BATTLE_URL,
		USER_BATTLE_STATE,
		USER_BATTLE_RESULT,
		USER_BATTLE_PLAYER_DECK,
		USER_BATTLE_ENEMY_DECK,
		USER_BATTLE_BATTLE_PLAYER_DECK_NUM,
		USER_BATTLE_BATTLE_ENEMY_DECK_NUM,
		USER_BATTLE_PLAYER_DEAD_COUNT,
		USER_BATTLE_ENEMY_DEAD_COUNT,
		USER_BATTLE_IS_PLAYER_CARD_DEAD,
		USER_BATTLE_IS_ENEMY_CARD_DEAD,
		USER_BATTLE_IS_PLAYER_SKILL_ACTIVATE,
		USER_BATTLE_IS_ENEMY_SKILL_ACTIVATE,
		USER_BATTLE_IS_SUPPORT_ACTIVATE,
		USER_BATTLE_PLAYER_SKILL_NAME_LIST,
		USER_BATTLE_ENEMY_SKILL_NAME_LIST,
		USER_BATTLE_SUPPORT_SKILL_NAME_LIST,
		USER_BATTLE_SUPPORT_ACTIVATE_COUNT,
		USER_BATTLE_SUPPORT_ACTIVATE_NUM,
		USER_QUEST_ANIM_DATA_URL,
		USER_QUEST_ANIM_STAGE_ID,
		USER_QUEST_ANIM_USER_QUEST_ID,
		USER_STAGE_NAME,
		USER_STAGE_ANIM_BG_URL,
		USER_STAGE_BOSS_BATTLE_URL,
		USER_RAID_BOSS_BATTLE_URL,
		USER_RAID_BOSS_STAGE_NAME,
		USER_RAID_BOSS_STAGE_BG_URL,
	}

	/// <summary>
	/// PlayerPrefsをそのまま使うキー
	/// </summary>
	public enum PLAYER_PREFS_DIRECTLY_USE_KEY
	{
		AUTH_CODE,
		AUTH_KEY,
		BOOT_VER,
		AGE_VERIFICATION,
		KEY_PAYLOAD,
		TORVATRA_ID,
		TORVATRA_NAME,
		GACHA_FRIEND_SKIP_ANIM,
		CONF_SYS_BGM,
		CONF_SYS_BGM_VOLUME,
		CONF_SYS_SE,
		CONF_SYS_SE_VOLUME,
		CONF_SYS_VOICE,
		CONF_SYS_VOICE_VOLUME,
		CONF_SYS_NAVI,
	}

	#region アセットバンドル
	/// <summary>テキストバンドル内のCSV（名前 + ".csv"）</summary>
	public enum AssetBundleCsvName
	{
		faq,
		help,
		kishuhencode,
		tips,
		tutorial_tips,
	}

	/// <summary>テキストバンドル内のテキスト（名前 + ".txt"）</summary>
	public enum AssetBundleTextName
	{
	}

	/// <summary>チュートリアル用JSON（名前 + AssetBundleJsonExtension）</summary>
	public enum AssetBundleJsonNameByTutorial
	{
		None,
		exe_gacha,
		exe_user_card_evo,
		get_chara_list,
		get_deck_list,
		get_leader_chara,
		get_supporter_list,
		get_user_battle_play_data,
		get_user_battle_result,
		get_user_card_evo_lis,
		get_user_card_list,
		get_user_item_list,
		user_battle_support_data,
	}

	public static readonly string AssetBundleJsonExtension = ".json";

	public static readonly string NUMBER_FORMAT_CARD_ID = "0000";
	public static readonly string NUMBER_FORMAT_ITEM_ID = "0000";
	public static readonly string NUMBER_FORMAT_EQUIPMENT_ID = "0000";
	public static readonly string NUMBER_FORMAT_CARD_RARITY = "00";
	public static readonly string NUMBER_FORMAT_SDCHARACTER_ID = "0000";
	public static readonly string ASSET_NUMBER_FORMAT_SDCHARACTER_EXPRESSION = "00";
	public static readonly string NUMBER_FORMAT_BGM_ID = "0000";
	public static readonly string NUMBER_FORMAT_SE_ID = "0000";
	public static readonly string NUMBER_FORMAT_NAVI_VOICE = "0000";
	public static readonly string NUMBER_FORMAT_TUTORIAL_VOICE = "0000";
	public static readonly string NUMBER_FORMAT_EVENT = "0000";
	public static readonly string NUMBER_FORMAT_EXCHANGE_SHOP = "0000";
	public static readonly string NUMBER_FORMAT_GACHA_BG = "0000";
	public static readonly string NUMBER_FORMAT_QUESTSELECTBANNER_ID = "0000";
	public static readonly string NUMBER_FORMAT_CIRCLE_FACILITY = "0000";
	public static readonly string NUMBER_FORMAT_CIRCLE_STAMP = "0000";
	#endregion

	#region 表示
	/// <summary>CreateTextModelの"alignment"</summary>
	public static readonly string ALIGNMENT_LEFT = "left";
	public static readonly string ALIGNMENT_CENTER = "center";
	public static readonly int DEFAULT_FONT_SIZE = 24;
	public static readonly Color DEFAULT_FONT_COLOR = new Color(0.2f, 0.2f, 0.2f, 1f);
	public static readonly Color FONT_COLOR_BLUE = new Color(0.2f, 0.4f, 0.8f, 1f);
	public static readonly Color FONT_SCENARIO_COLOR_BLUE = new Color(0.2f, 0.4f, 0.8f, 1f);
	public static readonly Color FONT_SCENARIO_COLOR_PINK = new Color(0.9f, 0.4f, 0.6f, 1f);
	public static readonly string FONT_COLOR_CODE_BLUE = "#3366cc";
	public static readonly string FONT_COLOR_CODE_PINK = "#e6669a";
	public static readonly string FONT_COLOR_CODE_POINT_MAX_OVER = "#ff0000";
	public static readonly string FONT_COLOR_CODE_GRAY_ON_BTN = "#808080";
	public static readonly string FONT_COLOR_CODE_BLUE_ON_WHITE_BTN = "#3366cc";
	public static readonly string FONT_COLOR_CODE_WHITE_ON_BLUE_BTN = "#ffffff";

	/// <summary>一行に収める文字数</summary>
	public class StringWidthMaxSize
	{
		public const int CreateText = 20;
		public const int CreatTermsText = 24;
	}
	#endregion

	#region カード
	/// <summary>カードの種別（キャラクターカードと装備）</summary>
	public enum CardType
	{
		Card = 0,
		CARD = Card,
		Character = Card,
		Chara = Card,
		Charactor = Card,
		Equipment = 1,
	}

	/// <summary>合成の種類</summary>
	public enum CompoProcessType
	{
		None,
		PowerUp,
		PowerUpDx,
		Evolution,
		LimitBreak,
		LimitBreakItem,
		Equipment,
		CARD_CIRCLE_CLONING,
	}

	/// <summary>ユーザーカードの状態（1:所持 2:預け）</summary>
	public enum CardStatus
	{
		DEPOSIT = 2,
	}

	/// <summary>カードボイスのクリップ名</summary>
	public enum CardVoiceKey
	{
		serif1,
		serif2,
		serif3,
	}

	/// <summary>クエストで得るものの種類（C:カード I:アイテム）</summary>
	public enum QuestGetItemTypeEnum
	{
		NONE,
		C,
		I,
		CARD = C,
	}

	public static readonly int CARD_LIMITBREAK_MAX_COUNT = 3;
	public static readonly int CARD_LIMIT_BREACK_MAX_COUNT = CARD_LIMITBREAK_MAX_COUNT;
	public static readonly int COMPO_EVOLUTION_USER_CARD_MAX_FRIEND_SHIP = 100;

	/// <summary>強化1回あたりの上昇値</summary>
	public static readonly int ADD_HP_RISING_VALUE = 10;
	public static readonly int ADD_ATTACK_RISING_VALUE = 2;
	public static readonly int ADD_DEFENSE_RISING_VALUE = 2;
	public static readonly int ADD_SPEED_RISING_VALUE = 2;
	public static readonly int ADD_TECHNIQUE_RISING_VALUE = 2;
	public static readonly int ADD_EVADE_RISING_VALUE = 2;

	/// <summary>レアリティごとの強化上限回数</summary>
	public static readonly Dictionary<int, int> cardRisingMaxCountEachRarity = new Dictionary<int, int>
	{
		{ 10, 10 }, { 20, 20 }, { 30, 30 }, { 40, 40 }, { 50, 50 },
	};

	/// <summary>合成の種類ごとの素材上限数</summary>
	public static readonly Dictionary<CompoProcessType, int> cardCompositionMaterialLimitCount = new Dictionary<CompoProcessType, int>
	{
		{ CompoProcessType.PowerUp, 10 },
		{ CompoProcessType.PowerUpDx, 10 },
		{ CompoProcessType.Evolution, 1 },
		{ CompoProcessType.LimitBreak, 1 },
		{ CompoProcessType.LimitBreakItem, 1 },
		{ CompoProcessType.Equipment, 10 },
	};

	/// <summary>値の上限（昇順）とそのランク</summary>
	public static readonly SortedDictionary<int, string> cardParamAlphabetFromMaxValue = new SortedDictionary<int, string>
	{
		{ 100, "E" }, { 200, "D" }, { 300, "C" }, { 400, "B" }, { 500, "A" }, { 600, "S" },
	};
	#endregion

	#region ユーザー
	public static readonly int NICKNAME_MAX_SIZE = 10;
	public static readonly int MONEY_MAX_NUM = 999999999;
	public static readonly int FRIEND_POINT_MAX_NUM = 999999;
	/// <summary>アイテム1回で増える枠と消費数</summary>
	public static readonly int ITEM_CARD_LIMITUP_COUNT = 5;
	public static readonly int ITEM_CARD_LIMITUP_USE_NUM = 1;
	public static readonly int ITEM_BOX_LIMITUP_COUNT = 5;
	#endregion

	public enum ExchangeShopId
	{
		TICKET = 1,
		STICKER = 2,
	}

	public enum SdCharacterId
	{
		SECRET_RYOHEI = 1,
	}

	public enum SecretCommandId
	{
		STATUS_UP = 1,
		NAVI_SETTING = 2,
	}
}
