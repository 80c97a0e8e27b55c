/*
 * Builds animator resource paths under the private prefix "LoadAnimation/", each static readonly
 * and fixed at type initialization. PrefabPaths has fields with the same names,
 * TUTORIAL_LEADER_SELECT_PATH and GACHA_RECOMMEND_IMAGE_PATH, but different values, so qualify
 * them by class.
 */
namespace DefsClient
{
    public class LoadAnimationPaths
    {
        private static readonly string MAIN_PATH = "LoadAnimation/";
        /// <summary>
        /// チュートリアルリーダーセレクト画面アニメーターコンポーネント用パス
        /// </summary>
        public static readonly string TUTORIAL_LEADER_SELECT_PATH = MAIN_PATH + "Tutorial/LeaderSelect/LeaderSelectAnimator";
        /// <summary>
        /// ガチャ詳細画面アニメーターコンポーネント用パス
        /// </summary>
        public static readonly string GACHA_DETAIL_SELECT_PATH = MAIN_PATH + "Gacha/GachaDetailSelect/GachaDetailSelectAnimator";
        /// <summary>
        /// ガチャ詳細推奨画像のアニメーターコンポーネント用パス
        /// </summary>
        public static readonly string GACHA_RECOMMEND_IMAGE_PATH = MAIN_PATH + "Gacha/GacahRecommendImage/GachaRecommendImageAnimator";
    }
}
