/*
 * Builds the resource path of each node prefab by prefixing its name with the private MAIN_PATH
 * "NodeObject/Nodes/". Every public field is a static readonly string computed once during type
 * initialization, so the values cannot change at run time and editing MAIN_PATH moves them all.
 * Many names parallel NodeInfoViewPrefabPaths, which uses "NodeObject/Views/" and usually a View
 * suffix: FRIEND_BUTTON is "NodeObject/Nodes/FriendButton" and FRIEND_BUTTON_VIEW is
 * "NodeObject/Views/FriendButtonView". Some summaries are shared, such as those of
 * REMUNERATION_NODE and CHEER_REWARD_NODE or the four matching reward fields, so choose a field by
 * its value.
 */
namespace DefsClient
{
    /// <summary>
    /// 各ノードのパスを格納したクラス
    /// </summary>
    public class NodeDataPrefabPaths
    {
        /// <summary>
        /// Must stay above every field that uses it: static field initializers run in textual
        /// order, so a field declared earlier would read null here, and null + "Text" yields just
        /// "Text" with no folder. The paths in this class are static readonly rather than const, so
        /// they cannot serve as switch case labels or attribute arguments.
        /// </summary>
        private static readonly string MAIN_PATH = "NodeObject/Nodes/";
        /// <summary>
        /// 左アイコン付き汎用ボタン1
        /// </summary>
        public static readonly string LEFT_ICON_BUTTON01 = MAIN_PATH + "LeftIconButton01";
        /// <summary>
        /// 横長汎用ボタン1
        /// </summary>
        public static readonly string WIDTH_LONG_BUTTON01 = MAIN_PATH + "WidthLongButton01";
        /// <summary>
        /// サムネイル
        /// </summary>
        public static readonly string THUMBNAIL_NODE = MAIN_PATH + "ThumbnailNode";
        /// <summary>
        /// テキストのノード
        /// </summary>
        public static readonly string TEXT = MAIN_PATH + "Text";
        /// <summary>
        /// アイテム使用 / 回復情報ノード
        /// </summary>
        public static readonly string ITEM_USE_RECOVERY = MAIN_PATH + "ItemUseRecovery";
        /// <summary>
        /// 進化情報ノード
        /// </summary>
        public static readonly string EVOLUTION_NODE = MAIN_PATH + "EvolutionNode";
        /// <summary>
        /// フレンド情報ノード
        /// </summary>
        public static readonly string FRIEND_APPLYING_NODE = MAIN_PATH + "FriendApplyingNode";
        /// <summary>
        /// フレンド申請済みユーザ待機ノード
        /// </summary>
        public static readonly string FRIEND_APPLYING_WAIT_NODE = MAIN_PATH + "FriendApplyingWaitNode";
        /// <summary>
        /// フレンドボタンノードパス
        /// </summary>
        public static readonly string FRIEND_BUTTON = MAIN_PATH + "FriendButton";
        /// <summary>
        /// ガチャバナーボタンノードパス
        /// </summary>
        public static readonly string GACHA_BANNER_BUTTON = MAIN_PATH + "GachaBannerButton";
        /// <summary>
        /// お知らせ詳細 大見出し情報ノードパス
        /// </summary>
        public static readonly string NOTICE_DETAIL_HEADLINE = MAIN_PATH + "NoticeDetailHeadline";
        /// <summary>
        /// お知らせ詳細 画像情報ノードパス
        /// </summary>
        public static readonly string NOTICE_IMAGE_NODE = MAIN_PATH + "NoticeImageNode";
        /// <summary>
        /// お知らせ詳細 ボタン情報ビューパス
        /// </summary>
        public static readonly string NOTICE_DETAIL_BUTTON = MAIN_PATH + "NoticeDetailButton";
        /// <summary>
        /// お知らせ詳細 ボタン情報ビューパス　テキストボタン用
        /// </summary>
        public static readonly string NOTICE_DETAIL_TEXTBUTTON = MAIN_PATH + "NoticeDetailTextButton";
        /// <summary>
        /// お知らせ詳細 ボタン情報ビューパス　画像ボタン用
        /// </summary>
        public static readonly string NOTICE_DETAIL_IMAGEBUTTON = MAIN_PATH + "NoticeDetailImageButton";
        /// <summary>
        /// お知らせ詳細 テキスト情報ノードパス
        /// </summary>
        public static readonly string NOTICE_DETAIL_TEXT = MAIN_PATH + "NoticeDetailText";
        /// <summary>
        /// お知らせ詳細 バナー情報ノードパス
        /// </summary>
        public static readonly string BANNER_PREFAB = MAIN_PATH + "BannerPrefab";
        /// <summary>
        /// アイテム一覧のアイテム情報ノードパス
        /// </summary>
        public static readonly string ITEM_THUMBNAIL = MAIN_PATH + "ItemThumbnail";
        /// <summary>
        /// アイテム一覧のバナー情報ノードパス
        /// </summary>
        public static readonly string ITEM_BANNER = MAIN_PATH + "ItemBanner";
        /// <summary>
        /// ユーザネーム入力ノード
        /// </summary>
        public static readonly string NAME_INPUT_FIELD = MAIN_PATH + "NameInputField";
        /// <summary>
        /// ユーザネーム入力ノード Web実行専用
        /// </summary>
        public static readonly string NAME_INPUT_FIELD_WEB = MAIN_PATH + "NameInputField_Web";
        /// <summary>
        /// ユーザ紹介文入力ノード
        /// </summary>
        public static readonly string SELF_INTRODUCTION_INPUT_FIELD = MAIN_PATH + "SelfIntroductionInputField";
        /// <summary>
        /// ShopResultシーンから取得したアイテムの画像
        /// </summary>
        public static readonly string PURCHASE_ITEM_BANNER = MAIN_PATH + "PurchaseItemBanner";

        /// <summary>
        /// 戦闘画面関係 クエストステージのノードのパス
        /// </summary>
        public static readonly string QUEST_STAGE_NODE = MAIN_PATH + "QuestStageNode";
        /// <summary>
        /// 戦闘画面関係 リーグ対戦履歴のノードのパス
        /// </summary>
        public static readonly string RIVAL_HISTORY_NODE = MAIN_PATH + "RivalHistoryNode";
        /// <summary>
        /// 戦闘画面関係 リーグ対戦報酬受取履歴のノードのパス
        /// </summary>
        public static readonly string CHEER_HISTORY_NODE = MAIN_PATH + "CheerHistoryNode";

        /// <summary>
        /// チーム選択ボタン
        /// </summary>
        public static readonly string SCENARIO_CHARA_SELECT_BUTTON = MAIN_PATH + "ScenarioCharaSelectButton";
        /// <summary>
        /// イベントボタン
        /// </summary>
        public static readonly string SCENARIO_EVENT_BUTTON = MAIN_PATH + "ScenarioEventButton";
        /// <summary>
        /// イベントエピソードボタン
        /// </summary>
        public static readonly string SCENARIO_EVENT_EPISORD_BUTTON = MAIN_PATH + "ScenarioEventEpisordButton";
        /// <summary>
        /// クエストボタン
        /// </summary>
        public static readonly string SCENARIO_QUEST_BUTTON = MAIN_PATH + "ScenarioQuestButton";
        /// <summary>
        /// クエストエピソードボタン
        /// </summary>
        public static readonly string SCENARIO_QUEST_EPISORD_BUTTON = MAIN_PATH + "ScenarioQuestEpisordButton";

        /// <summary>
        /// データ引継ぎパス入力ノード
        /// </summary>
        public static readonly string DATA_TAKEOVER_INPUT_FIELD = MAIN_PATH + "DataTakeoverInputField";

        /// <summary>
        /// 対人戦 対戦選択ノード
        /// </summary>
        public static readonly string COMPETITION_PLAYER_NODE = MAIN_PATH + "CompetitionPlayerNode";
        /// <summary>
        /// 対人戦用 相手情報ノード
        /// </summary>
        public static readonly string OPPONENT_INFORMATION_VIEW_NODE = MAIN_PATH + "OpponentInformationViewNode";
        /// <summary>
        /// 対人戦用 応援タイトルノード
        /// </summary>
        public static readonly string USER_BATTLE_SUPPORT_NODE = MAIN_PATH + "UserBattleSupportNode";
        /// <summary>
        /// 対人戦用 応援ノード
        /// </summary>
        public static readonly string USER_BATTLE_ANIM_SUPPORT_NODE = MAIN_PATH + "UserBattleAnimSupportNode";
        /// <summary>
        /// 戦術MAP用 戦術MAP情報ノード
        /// </summary>
        public static readonly string TACTICAL_SITUATION_NODE = MAIN_PATH + "TacticalSituationNode";
        /// <summary>
        /// 報酬受取ノード
        /// </summary>
        public static readonly string REMUNERATION_NODE = MAIN_PATH + "RemunerationNode";
        /// <summary>
        /// 報酬受取ノード
        /// </summary>
        public static readonly string CHEER_REWARD_NODE = MAIN_PATH + "CheerRewardNode";
        /// <summary>ログインボーナス 普通ノード</summary>
        public static readonly string LOGINBOUNUS_NOMAL_NODE_VIEW = MAIN_PATH + "LoginNomalViewNode";
        /// <summary>ログインボーナス 連続ノード</summary>
        public static readonly string LOGINBOUNUS_TOTAL_NODE_VIEW = MAIN_PATH + "LoginTotalViewNode";

        /// <summary>イベント報酬ノード</summary>
        public static readonly string EVENT_REWARD_NODE = MAIN_PATH + "EventRewardNode";
        /// <summary>イベントランキング報酬ヘッダーノート</summary>
        public static readonly string EVENT_RANKING_REWARD_HEADER_NODE = MAIN_PATH + "CreateEventRankingRewardHeaderNode";
        /// <summary>イベントランキング報酬ヘッダーノート</summary>
        public static readonly string CIRCLE_EVENT_RANK_REWARD_HEADER_NODE = MAIN_PATH + "CreateCircleEventRankingRewardHeaderNode";
        /// <summary>対人戦イベント報酬受取情報ノードパス</summary>
        public static readonly string MATCHING_WINPOINT_REWARD_HEADER_NODE = MAIN_PATH + "CreateMatchingRewardHeaderNode";
        /// <summary>対人戦イベント報酬受取情報ノードパス</summary>
        public static readonly string MATCHING_WINPOINT_REWARD_NODE = MAIN_PATH + "CreateMatchingRankRewardNode";
        /// <summary>対人戦イベント報酬受取情報ノードパス</summary>
        public static readonly string MATCHING_MIDTERM_REWARD_HEADER_NODE = MAIN_PATH + "CreateMatchingMidtermRewardHeaderNode";
        /// <summary>対人戦イベント報酬受取情報ノードパス</summary>
        public static readonly string MATCHING_MIDTERM_REWARD_NODE = MAIN_PATH + "CreateMatchingMidtermRewardNode";
        /// <summary>対人戦イベントプレイヤーランキング情報ノード</summary>
        public static readonly string MATCHING_RANKING_PLAYER_NODE = MAIN_PATH + "CreatMatchingDailyPlayerNode";
        /// <summary>対人戦イベントその他ランキング情報ノード</summary>
        public static readonly string MATCHING_RANKING_OTHER_NODE = MAIN_PATH + "CreatMatchingDailyOtherNode";
        /// <summary>イベント報酬ランキング報酬受取情報ノードパス</summary>
        public static readonly string EVENT_RANKING_REWARD_NODE = MAIN_PATH + "CreateEventRankingRewardNode";
        /// <summary>サークルイベント報酬ランキング報酬受取情報ノードパス</summary>
        public static readonly string CIRCLE_EVENT_RANKING_REWARD_NODE = MAIN_PATH + "CreateCircleEventRankingRewardNode";
        /// <summary>サークルイベントランキング情報プレイヤーランキングノードパス</summary>
        public static readonly string CIRCLE_EVENT_RANKING_NODE = MAIN_PATH + "CircleEventRankingNode";
        /// <summary>対人戦イベントランキング情報プレイヤーランキングノードパス</summary>
        public static readonly string EVENT_RANKING_PLAYER_NODE = MAIN_PATH + "EventRankingPlayerNode";
        /// <summary>対人戦イベントランキング情報その他ランキングノードパス</summary>
        public static readonly string EVENT_RANKING_OTHER_NODE = MAIN_PATH + "EventRankingOtherNode";

        /// <summary>ガチャ詳細ノードパス</summary>
        public static readonly string POPUP_GACHA_DETAIL_NODE = MAIN_PATH + "PopupGachaDetailText";

        /// <summary>アイテム交換アイテムノードパス</summary>
        public static readonly string EXCHANGE_ITEM_NODE = MAIN_PATH + "ExchangeItemNode";

        /// <summary>
        /// Resolves to "NodeObject/Nodes/CheerNode", a different prefab from CHEER_HISTORY_NODE and
        /// CHEER_REWARD_NODE, whose values add History and Reward. This field and the nine below
        /// carry no summaries and are listed alphabetically by value.
        /// </summary>
        public static readonly string CHEER_NODE = MAIN_PATH + "CheerNode";
        /// <summary>
        /// Gives "NodeObject/Nodes/FriendListNode"; NodeInfoViewPrefabPaths holds the similarly
        /// named FRIEND_LIST_VIEW, "NodeObject/Views/FriendListView". Not the same prefab as
        /// FRIEND_APPLYING_NODE or FRIEND_APPLYING_WAIT_NODE.
        /// </summary>
        public static readonly string FRIEND_LIST_NODE = MAIN_PATH + "FriendListNode";
        /// <summary>
        /// Unlike its neighbours this value ends in Button rather than Node:
        /// "NodeObject/Nodes/PresentInformationButton".
        /// NodeInfoViewPrefabPaths.PRESENT_INFORMATION_VIEW shares only the PresentInformation
        /// stem.
        /// </summary>
        public static readonly string PRESENT_INFORMATION_BUTTON = MAIN_PATH + "PresentInformationButton";
        /// <summary>
        /// Gives "NodeObject/Nodes/QuestNode", separate from QUEST_STAGE_NODE's "QuestStageNode";
        /// the view class has the parallel pair QUEST_NODE_VIEW and QUEST_STAGE_VIEW.
        /// </summary>
        public static readonly string QUEST_NODE = MAIN_PATH + "QuestNode";
        /// <summary>
        /// Gives "NodeObject/Nodes/RivalNode"; RIVAL_HISTORY_NODE points at a different prefab,
        /// "RivalHistoryNode", so pick by which asset is wanted.
        /// </summary>
        public static readonly string RIVAL_NODE = MAIN_PATH + "RivalNode";
        /// <summary>
        /// First of five Thumbnail node paths alongside the general THUMBNAIL_NODE; each names its
        /// own prefab, here "NodeObject/Nodes/ThumbnailBookNode".
        /// </summary>
        public static readonly string THUMBNAIL_BOOK_NODE = MAIN_PATH + "ThumbnailBookNode";
        /// <summary>
        /// Differs from the next field only by Material in "ThumbnailCompositionMaterialNode", so a
        /// one-word slip loads the other prefab.
        /// </summary>
        public static readonly string THUMBNAIL_COMPOSITION_MATERIAL_NODE = MAIN_PATH + "ThumbnailCompositionMaterialNode";
        /// <summary>
        /// Resolves to "NodeObject/Nodes/ThumbnailCompositionNode", without the Material segment of
        /// the field above.
        /// </summary>
        public static readonly string THUMBNAIL_COMPOSITION_NODE = MAIN_PATH + "ThumbnailCompositionNode";
        /// <summary>
        /// The view class holds the similarly named SALE_THUMBNAIL_VIEW, whose words run the other
        /// way ("SaleThumbnailView"), so a text search for "ThumbnailSale" misses it.
        /// </summary>
        public static readonly string THUMBNAIL_SALE_NODE = MAIN_PATH + "ThumbnailSaleNode";
        /// <summary>
        /// Resolves to "NodeObject/Nodes/ThumbnailSelectDeckCardNode"; since the folder comes from
        /// MAIN_PATH, renaming this prefab means editing only the suffix here.
        /// </summary>
        public static readonly string THUMBNAIL_SELECT_DECK_CARD_NODE = MAIN_PATH + "ThumbnailSelectDeckCardNode";
    }
}
