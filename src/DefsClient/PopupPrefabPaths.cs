/*
 * Builds popup prefab paths by prefixing each name with the private MAIN_PATH "PopupView/", all as
 * static readonly strings fixed at type initialization. Five size variants come first (small,
 * middle, two special middle forms, large), followed by ranking, reward, notice and confirmation
 * popups. Several field names do not match their values: ITEM_CONFIRMARION is
 * "PopupView/ViewItemConfirmation" and FREND_CONFIRMATION is "PopupView/FriendConfirmationPopup",
 * so compare by value.
 */
namespace DefsClient
{
    /// <summary>
    /// ポップアッププレハブのパス情報を格納するクラス
    /// </summary>
    public class PopupPrefabPaths
    {
        /// <summary>
        /// Declared before the fields that use it because static initializers run in textual order;
        /// a field placed above would read null here and get only "ViewSmall" rather than
        /// "PopupView/ViewSmall". Changing this one string moves every popup path in the class.
        /// </summary>
        private static readonly string MAIN_PATH = "PopupView/";

        /// <summary>小サイズポップアッププレハブ</summary>
        public static readonly string VIEW_SMALL = MAIN_PATH + "ViewSmall";
        /// <summary>中サイズポップアッププレハブ</summary>
        public static readonly string VIEW_MIDDLE = MAIN_PATH + "ViewMiddle";
        /// <summary>特殊サイズポップアッププレハブ（Middleキャンセルなし）</summary>
        public static readonly string VIEW_TAKEOVER = MAIN_PATH + "ViewTakeover";
        /// <summary>特殊サイズポップアッププレハブ（Middleキャンセルなし・規約押下判定+）</summary>
        public static readonly string VIEW_TERMS = MAIN_PATH + "ViewTerms";
        /// <summary>大サイズポップアッププレハブ（アイテム,ショップ画面系統）</summary>
        public static readonly string VIEW_LARGE = MAIN_PATH + "ViewLarge";

        /// <summary>戦力ランキングポップアッププレハブ</summary>
        public static readonly string VIEW_EVENT_RANKING_VIEW = MAIN_PATH + "ViewEventRankingView";
        /// <summary>サークルイベント戦力ランキングポップアッププレハブ</summary>
        public static readonly string CIRCLE_EVENT_RANKING_VIEW = MAIN_PATH + "ViewCircleEventRankingView";
        /// <summary>
        /// 対人戦イベント 応援ランキング
        /// </summary>
        public static readonly string VIEW_MATCHING_EVENT_RANK_VIEW = MAIN_PATH + "ViewMatchingEventRankingView";
        /// <summary>
        /// 対人戦イベント対戦相手
        /// </summary>
        public static readonly string VIEW_MATCHING_EVENT_RAIVAL_VIEW = MAIN_PATH + "ViewMatchingEventRaivalView";
        /// <summary>
        /// 対人戦イベント報酬一覧
        /// </summary>
        public static readonly string VIEW_EVENT_REWARD_VIEW = MAIN_PATH + "ViewEventRewardView";

        /// <summary>
        /// お知らせ詳細
        /// </summary>
        public static readonly string NOTICE_DETAIL = MAIN_PATH + "NoticeDetail";

        /// <summary>
        /// 対戦相手用確認ダイアログ
        /// </summary>
        public static readonly string COMPETITION_COMFIRM_DIALOG = MAIN_PATH + "CompetitionComfirmDialog";

        /// <summary>
        /// 対人戦応援確認ダイアログ
        /// </summary>
        public static readonly string USER_BATTLE_ANIM_SUPPORT_DIALOG = MAIN_PATH + "UserBattleAnimSupportDialog";

        /// <summary>アイテム購入確認ダイアログ</summary>
        public static readonly string ITEM_POPUP = MAIN_PATH + "ItemPopupPrefab";

        /// <summary>フレンド申請確認ダイアログ</summary>
        public static readonly string FREND_CONFIRMATION = MAIN_PATH + "FriendConfirmationPopup";

        /// <summary>プロフィールから飛ばしたフレンド申請確認ダイアログ</summary>
        public static readonly string PROFILE_FREND_CONFIRMATION = MAIN_PATH + "ProfileFriendConfirmationPopup";

        /// <summary>アイテム交換用確認ポップアップ</summary>
        public static readonly string ITEM_CONFIRMARION = MAIN_PATH + "ViewItemConfirmation";
    }
}
