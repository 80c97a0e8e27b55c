/*
 * Base for this project's master caches: when loading a cache fails, it sends the player back to
 * the Title scene.
 */
using Torrenia.Fc.Modules.MasterCache;

namespace Torrenia.Fc.Master {
    /// <summary>
    /// FCプロジェクトでのマスターのキャッシュ
    /// </summary>
    /// <typeparam name="T1">マスタークラス</typeparam>
    /// <typeparam name="T2">マスターデータのクラス</typeparam>
    public abstract class FcMasterCache<T1, T2> : MasterCache<T1, T2> where T1 : MasterCache<T1, T2>, new() {
        protected override void OnLoadCacheError() {
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Title);
        }
    }
}
