/*
 * Builds the resource path of each information-view prefab by prefixing its name with the private
 * MAIN_PATH "NodeObject/Views/". All fields are static readonly strings fixed during type
 * initialization. Most names mirror a node path in NodeDataPrefabPaths with a View suffix, e.g.
 * NOTICE_IMAGE_NODE "NodeObject/Nodes/NoticeImageNode" beside NOTICE_IMAGE_VIEW
 * "NodeObject/Views/NoticeImageView". That link is by name only and not every field follows it:
 * NOTICE_TEXT_VIEW points at "NoticeDetailTextView", and VIEW_NODE begins rather than ends with
 * View. The parentheses around the first three values change nothing.
 */
namespace DefsClient
{
    /// <summary>
    /// ノードに表示させる情報（情報ビュー）のパスを格納したクラス
    /// </summary>
    public class NodeInfoViewPrefabPaths
    {
        /// <summary>
        /// Must stay above the public fields: static initializers run top to bottom, so any field
        /// declared before this line would read null and get only its bare name, such as
        /// "ThumbnailView" instead of "NodeObject/Views/ThumbnailView". It differs from
        /// NodeDataPrefabPaths' MAIN_PATH only in the last folder, Views versus Nodes; both are
        /// private, so each class keeps its own copy and both must be edited if the folder layout
        /// changes. Being static readonly rather than const, these paths are read at run time and
        /// cannot be used as switch case labels.
        /// </summary>
        private static readonly string MAIN_PATH = "NodeObject/Views/";
        /// <summary>
        /// 左アイコン付き汎用ボタン1
        /// </summary>
        public static readonly string LEFT_ICON_BUTTON01_VIEW = (MAIN_PATH + "LeftIconButton01View");
        /// <summary>
        /// 横長汎用ボタン1
        /// </summary>
        public static readonly string WIDTH_LONG_BUTTON01_VIEW = (MAIN_PATH + "WidthLongButton01View");
        /// <summary>
        /// サムネイル
        /// </summary>
        public static readonly string THUMBNAIL_VIEW = (MAIN_PATH + "ThumbnailView");

        /// <summary>
        /// 小ポップアップ専用ノードのビュー情報
        /// </summary>
        public static readonly string VIEW_NODE = MAIN_PATH + "ViewNode";
        /// <summary>
        /// 中ポップアップ専用ノードのビュー情報
        /// </summary>
        public static readonly string VIEW_NODE_MIDDLE = MAIN_PATH + "ViewNodeMiddle";
        /// <summary>
        /// ポップアップのテキストノードのビュー情報
        /// </summary>
        public static readonly string POPUP_TEXT_VIEW = MAIN_PATH + "PopupTextView";
        /// <summary>
        /// 中ポップアップでのサポートの一文詳細画面のノードのビュー情報
        /// </summary>
        public static readonly string POPUP_SUPPORT_TEXT_VIEW = MAIN_PATH + "PopupSupportTextView";
        /// <summary>
        /// 中ポップアップの説明文テキストノードのビュー情報
        /// </summary>
        public static readonly string POPUP_API_TEXT_VIEW = MAIN_PATH + "PopupApiTextView";
        /// <summary>
        /// 中ポップアップのテキストノードのビュー情報
        /// </summary>
        public static readonly string POPUP_MIDDLE_TEXT_VIEW = MAIN_PATH + "PopupMiddleTextView";
        /// <summary>
        /// 大ポップアップのテキストノードのビュー情報
        /// </summary>
        public static readonly string POPUP_LARGE_TEXT_VIEW = MAIN_PATH + "PopupLargeTextView";
        /// <summary>
        /// フレンド申請するユーザ画面のノードのビュー情報
        /// </summary>
        public static readonly string FRIEND_APPLYING_VIEW = MAIN_PATH + "FriendApplyingView";
        /// <summary>
        /// フレンド申請ユーザ待機場面のノードのビュー情報
        /// </summary>
        public static readonly string FRIEND_APPLYING_WAIT_VIEW = MAIN_PATH + "FriendApplyingWaitView";
        /// <summary>
        /// フレンドリスト取得画面のノードのビュー情報
        /// </summary>
        public static readonly string FRIEND_LIST_VIEW = MAIN_PATH + "FriendListView";
        /// <summary>
        /// フレンドボタン情報ビューパス
        /// </summary>
        public static readonly string FRIEND_BUTTON_VIEW = MAIN_PATH + "FriendButtonView";
        /// <summary>
        /// ガチャバナーボタン情報ビューパス
        /// </summary>
        public static readonly string GACHA_BANNER_BUTTON_VIEW = MAIN_PATH + "GachaBannerButtonView";
        /// <summary>
        /// お知らせ詳細 大見出し情報ビューパス
        /// </summary>
        public static readonly string NOTICE_DETAIL_HEADLINE_VIEW = MAIN_PATH + "NoticeDetailHeadlineView";
        /// <summary>
        /// お知らせ詳細 画像情報ビューパス
        /// </summary>
        public static readonly string NOTICE_IMAGE_VIEW = MAIN_PATH + "NoticeImageView";
        /// <summary>
        /// お知らせ詳細 テキスト情報ビューパス
        /// </summary>
        public static readonly string NOTICE_TEXT_VIEW = MAIN_PATH + "NoticeDetailTextView";
        /// <summary>
        /// お知らせ詳細 ボタン情報ビューパス
        /// </summary>
        public static readonly string POPUP_BUTTON_VIEW = MAIN_PATH + "PopupButtonView";

        // ItemUseRecoveryNode
        /// <summary>
        /// アイテム使用用　チケット情報ビューパス
        /// </summary>
        public static readonly string ITEM_USE_RECOVERY_VIEW = MAIN_PATH + "ItemUseRecoveryView";
        /// <summary>
        /// スモールノードのビュー情報(文字のみ)
        /// </summary>
        public static readonly string POPUP_TEXTBUTTON_VIEW = MAIN_PATH + "PopupTextButtonView";
        /// <summary>
        /// スモールノードのビュー情報(ボタンのみ)
        /// </summary>
        public static readonly string POPUP_IMAGEBUTTON_VIEW = MAIN_PATH + "PopupImageButtonView";
        /// <summary>
        /// バナー情報ビューパス
        /// </summary>
        public static readonly string BANNER_VIEW = MAIN_PATH + "BannerView";
        /// <summary>
        /// アイテム一覧情報ビューパス
        /// </summary>
        public static readonly string ITEM_ICON_VIEW = MAIN_PATH + "ItemIconView";
        /// <summary>
        /// ログインボーナス情報ビューパス
        /// </summary>
        public static readonly string LOGIN_BONUS_VIEW = MAIN_PATH + "LoginBonusVIew";

        /// <summary>
        /// 購入アイテムの情報ビューパス
        /// </summary>
        public static readonly string ITEM_BANNER_VIEW = MAIN_PATH + "ItemBannerView";

        /// <summary>
        /// ユーザネーム入力ノード
        /// </summary>
        public static readonly string NAME_INPUT_FIELD_VIEW = MAIN_PATH + "NameInputFieldView";

        /// <summary>
        /// ユーザ紹介文入力ノード
        /// </summary>
        public static readonly string SELF_INTRODUCTION_INPUT_FIELD_VIEW = MAIN_PATH + "SelfIntroductionInputFieldView";

        /// <summary>
        /// ショップから取得する追加アイテムのバナーノードのビュー情報
        /// </summary>
        public static readonly string PURCHASE_ITEM_BANNER_VIEW = MAIN_PATH + "PurchaseItemBannerView";

        /// <summary>
        /// 戦闘画面関係 クエストステージのノードのビュー情報
        /// </summary>
        public static readonly string QUEST_STAGE_VIEW = MAIN_PATH + "QuestStageView";
        /// <summary>
        /// 戦闘画面関係 対戦履歴のノードのビュー情報
        /// </summary>
        public static readonly string RIVAl_HISTORY_NODE_VIEW = MAIN_PATH + "RivalHistoryNodeView";
        /// <summary>
        /// 戦闘画面関係 対戦報酬受取履歴のノードのビュー情報
        /// </summary>
        public static readonly string REMUNERATION_NODE_VIEW = MAIN_PATH + "RemunerationNodeView";

        /// <summary>
        /// シナリオキャラクター選択画面のノードのビュー情報
        /// </summary>
        public static readonly string SCENARIO_CHARA_SELECT_VIEW = MAIN_PATH + "ScenarioCharaSelectView";
        /// <summary>
        /// クエストシナリオ画面のノードのビュー情報
        /// </summary>
        public static readonly string SCENARIO_QUEST_VIEW = MAIN_PATH + "ScenarioQuestView";
        /// <summary>
        /// イベントシナリオ画面のノードのビュー情報
        /// </summary>
        public static readonly string SCENARIO_EVENT_VIEW = MAIN_PATH + "ScenarioEventView";
        /// <summary>
        /// イベントシナリオエピソード画面のノードのビュー情報
        /// </summary>
        public static readonly string SCENARIO_EVENT_EPISORD_VIEW = MAIN_PATH + "ScenarioEventEpisordView";
        /// <summary>
        /// クエストシナリオエピソード画面のノードのビュー情報
        /// </summary>
        public static readonly string SCENARIO_QUEST_EPISORD_VIEW = MAIN_PATH + "ScenarioQuestEpisordView";
        /// <summary>
        /// データ引継ぎパス入力ノード
        /// </summary>
        public static readonly string DATA_TAKEOVER_INPUT_FIELD_VIEW = MAIN_PATH + "DataTakeoverInputFieldView";

        /// <summary>
        /// 対人戦 対戦選択ノード
        /// </summary>
        public static readonly string COMPETITION_PLAYER_VIEW = MAIN_PATH + "CompetitionPlayerView";
        /// <summary>
        /// 対人戦用 相手情報ノード
        /// </summary>
        public static readonly string OPPONENT_INFORMATION_VIEW = MAIN_PATH + "OpponentInformationView";
        /// <summary>
        /// 対人戦用 応援ノード
        /// </summary>
        public static readonly string USER_BATTLE_SUPPORT_VIEW = MAIN_PATH + "UserBattleSupportView";
        /// <summary>
        /// 対人戦確認用 応援ノード
        /// </summary>
        public static readonly string USER_BATTLE_ANIM_SUPPORT_VIEW = MAIN_PATH + "UserBattleAnimSupportView";
        /// <summary>
        /// 戦術MAP用 戦術MAP情報ノード
        /// </summary>
        public static readonly string TACTICAL_SITUATION_NODE_VIEW = MAIN_PATH + "TacticalSituationNodeView";

        /// <summary>イベント報酬ノードビューパス</summary>
        public static readonly string EVENT_REWARD_VIEW = MAIN_PATH + "EventRewardView";
        /// <summary>イベントランキング報酬ヘッダーノートビューパス</summary>
        public static readonly string EVENT_RANKING_REWARD_HEADER_VIEW = MAIN_PATH + "CreateEventRankingRewardHeaderView";
        /// <summary>イベントランキング報酬ノードビューパス</summary>
        public static readonly string EVENT_RANKING_REWARD_VIEW = MAIN_PATH + "CreateEventRankingRewardView";
        /// <summary>イベントランキングノードビューパス</summary>
        public static readonly string EVENT_RANKING_VIEW = MAIN_PATH + "EventRankingView";

        /// <summary>ガチャ詳細ビューパス</summary>
        public static readonly string POPUP_GACHA_DETAIL_VIEW = MAIN_PATH + "PopupGachaDetailTextView";

        /// <summary>アイテム交換アイテムビューパス</summary>
        public static readonly string EXCHANGE_ITEM_VIEW = MAIN_PATH + "ExchangeItemView";

        /// <summary>
        /// Resolves to "NodeObject/Views/PresentInformationView". This and the two fields below,
        /// unlike the rest of the class, carry no summary. The node side uses
        /// PRESENT_INFORMATION_BUTTON, "NodeObject/Nodes/PresentInformationButton", so the two
        /// paths share the PresentInformation stem but not a common suffix.
        /// </summary>
        public static readonly string PRESENT_INFORMATION_VIEW = MAIN_PATH + "PresentInformationView";
        /// <summary>
        /// Resolves to "NodeObject/Views/QuestNodeView": the word Node stays inside the value,
        /// unlike QUEST_STAGE_VIEW's "QuestStageView". NodeDataPrefabPaths.QUEST_NODE gives
        /// "NodeObject/Nodes/QuestNode".
        /// </summary>
        public static readonly string QUEST_NODE_VIEW = MAIN_PATH + "QuestNodeView";
        /// <summary>
        /// Resolves to "NodeObject/Views/SaleThumbnailView", a different asset from
        /// THUMBNAIL_VIEW's "ThumbnailView". On the node side the same words appear reversed in
        /// THUMBNAIL_SALE_NODE ("ThumbnailSaleNode"), so a search for one word order misses the
        /// other.
        /// </summary>
        public static readonly string SALE_THUMBNAIL_VIEW = MAIN_PATH + "SaleThumbnailView";
    }
}
