namespace DefsStr
{
	/// <summary>
	/// Screen titles shown in the header beside the back button (BackSceneButton).
	/// </summary>
	public class Concept
	{
		public static readonly string PRESENT = "プレゼント";
		public static readonly string TEAM_FORMATION = "チーム編成";
		public static readonly string DEFENSE_ORDER = "守備オーダー";
		public static readonly string SETTING = "設定";
		public static readonly string COMPOSITION_TARGET_SELECT = "対象" + ConceptName.CARD_SELECT;
		public static readonly string CARD_SALE_TXT = ConceptName.CARD + "選択";
		public static readonly string ALBUM = "アルバム";
		public static readonly string FRIEND = "フレンド";
		public static readonly string FRIEND_LIST = FRIEND + "一覧";
		public static readonly string FRIEND_APPLY_LIST = FRIEND + "申請中";
		public static readonly string FRIEND_APPROVAL_WAIT_LIST = FRIEND + "承認待ち";
		public static readonly string USER_SEARCH = ConceptName.PLAYER + "検索";
		public static readonly string MENU = "メニュー";
		public static readonly string HELP = "ヘルプ";
		public static readonly string SHOP = "ショップ";
		public static readonly string ITEM_EXCHANGE = "アイテム交換";
		public static readonly string EVENT_EXCHANGE = "イベント交換所";
		public static readonly string SAKURA_SELECTION = "さくらセレクション";
		public static readonly string CIRCLE_TOP_TEXT = "サークル";
		public static readonly string CIRCLE_MENU = CIRCLE_TOP_TEXT + "メニュー";
		public static readonly string CIRCLE_MEMMBERS = CIRCLE_TOP_TEXT + "メンバー";
		public static readonly string CIRCLE_FACILITIES = CIRCLE_TOP_TEXT + "施設";
		public static readonly string CIRCLE_LEADER_ASSIGN = "リーダー任命";
		public static readonly string CIRCLE_BULLETIN_BOARD = "掲示板";
		public static readonly string ITEM = "アイテム";
		public static readonly string ITEM_LIST = ITEM + "一覧";
		public static readonly string SUPPORT = "サポート";
		public static readonly string PROFILE = "プロフィール";
		public static readonly string PURCHASE = ConceptName.WALLER_ITEM + "購入";
		public static readonly string RIVAL_HISTORY = "対戦履歴";
		public static readonly string TACTICALSITUATION = "戦況";
		public static readonly string ACCUMULATE_EVENT_TOP = "イベント";
		public static readonly string TEAM_OF_EVENT = "イベント" + TEAM_FORMATION;
		public static readonly string MISSION_BLADE = "ミッション";
		public static readonly string PLAYER_CHOISE_BLADE = ConceptName.CARD + "選択";
	}
}
