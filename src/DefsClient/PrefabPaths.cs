/*
 * Builds screen-level prefab paths under the private prefix "prefab/", each a static readonly
 * string fixed at type initialization; two field names also exist in LoadAnimationPaths with other
 * values.
 */
namespace DefsClient
{
    /// <summary>
    /// 様々なプレハブのパス情報を格納するクラス
    /// </summary>
    public class PrefabPaths
    {
        /// <summary>
        /// Must precede the fields using it; static initializers run in order, so a field above it
        /// would get only "LeaderSelect".
        /// </summary>
        private static readonly string MAIN_PATH = "prefab/";

        /// <summary>
        /// チュートリアルリーダーセレクト画面
        /// </summary>
        public static readonly string TUTORIAL_LEADER_SELECT_PATH = MAIN_PATH + "LeaderSelect";

        /// <summary>
        /// ガチャ詳細画面
        /// </summary>
        public static readonly string GACHA_DETAIL_VIEW_PATH = MAIN_PATH + "GachaDetailView";
        /// <summary>
        /// ガチャ詳細画面ビューマネージャー
        /// </summary>
        public static readonly string GACHA_DETAIL_VIEW_MANAGER_PATH = MAIN_PATH + "GachaDetailViewManager";
        /// <summary>
        /// ガチャ実行ボタン
        /// </summary>
        public static readonly string GACHA_EXECUTION_BUTTON_PATH = MAIN_PATH + "GachaExecutionButton";
        /// <summary>
        /// ガチャ詳細画面の推奨画像
        /// </summary>
        public static readonly string GACHA_RECOMMEND_IMAGE_PATH = MAIN_PATH + "GachaRecommendImage";
    }
}
