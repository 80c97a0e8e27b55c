/*
 * Single static readonly key, fixed when the NextScene type initializes.
 */
namespace DefsCache
{
    class NextScene
    {
        /// <summary>次画面</summary>
        public static readonly string NEXT_SCENE = "NextScene";
    }
}
