/*
 * Internal class holding one static readonly key, read as BackScene.BACK_SCENE.
 */
namespace DefsCache
{
    class BackScene
    {
        /// <summary>前画面へ戻る</summary>
        public static readonly string BACK_SCENE = "BackScene";
    }
}
