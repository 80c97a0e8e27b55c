/*
 * Two internal static readonly string keys, set at type initialization, both prefixed "tutorial".
 */
namespace DefsCache
{
    class Tutorial
    {
        /// <summary>チュートリアル選択キー</summary>
        public static readonly string SELECT_CHARA = "tutorialSselectChara";
        /// <summary>確認画面へ遷移</summary>
        public static readonly string SELECT_LEADER_CONFIRM = "tutorialLeaderSelectConfirm";
    }
}
