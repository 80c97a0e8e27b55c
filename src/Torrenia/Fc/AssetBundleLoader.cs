/*
 * Loads a typed asset out of an asset bundle. A single scene-wide component instance owns the
 * shared state: a list of bundle URLs being fetched and a dictionary of fetched bundles. Load
 * checks its arguments, creates that instance on demand and runs a coroutine that fetches each
 * bundle once. A request for a URL that is already being fetched waits for that fetch to finish.
 * The coroutine then loads the asset, and the bundle is either released at once or kept cached
 * until Release, ReleaseAll or the instance is destroyed. Component types are loaded as their
 * GameObject, and the component is read from it afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using Extensions;

namespace Torrenia.Fc
{
    /// <summary>
    /// アセットバンドルをダウンロード、ローカルから読み込み、解放が
    /// 行える.
    /// </summary>
    public class AssetBundleLoader : MonoBehaviour
    {


        /// <summary>
        /// The bundle URL is lower-cased before use, so cache keys are lower-case. Release
        /// lower-cases the key in the same way.
        /// </summary>
        public static IObservable<T> Load<T>(string assetUrl, string assetPath, bool autoUnLoad = true)
            where T : UnityEngine.Object
        {
            if (string.IsNullOrEmpty(assetUrl))
            {
                throw new ArgumentNullException("assetUrl", "無効なアセットバンドル名です.");
            }
            if (string.IsNullOrEmpty(assetPath))
            {
                throw new ArgumentNullException("assetPath", "無効なアセット名です.");
            }

            // Observable.FromCoroutine starts the coroutine only on subscription, so nothing is
            // fetched until the caller subscribes, although the loader instance is already created
            // here.
            return Instance.LoadAssetAsync<T>(assetUrl.ToLower(), assetPath, autoUnLoad).AsObservable();
        }

        public static void Release(string assetUrl, bool unloadAllLoadedObjects = false)
        {
            // Unlike Load, this never creates the loader, so releasing before any load is a no-op.
            if (instance == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(assetUrl))
            {
                return;
            }
            assetUrl = assetUrl.ToLower();
            var loadedAssetBundle = instance.loadedAssetBundles.GetValueOrDefault(assetUrl);
            if (loadedAssetBundle != null)
            {
                // With false, Unity frees the bundle but keeps objects already loaded from it
                // usable; with true those objects are destroyed as well.
                loadedAssetBundle.Unload(unloadAllLoadedObjects);
                instance.loadedAssetBundles.Remove(assetUrl);
            }
        }

        public static void ReleaseAll(bool unloadAllLoadedObjects = false)
        {
            if (instance == null)
            {
                return;
            }
            // The keys are copied to an array first because Release removes entries from the
            // dictionary during the loop.
            var assetUrls = instance.loadedAssetBundles.Keys.ToArray();
            foreach (var assetUrl in assetUrls)
            {
                Release(assetUrl, unloadAllLoadedObjects);
            }
            instance.loadingAssetBundles.Clear();
            instance.loadedAssetBundles.Clear();
        }

        #region Singleton

        private static AssetBundleLoader instance;

        private static AssetBundleLoader Instance
        {
            get
            {
                // The instance is created lazily on first access and cached in the static field.
                return instance ?? (instance = CreateInstance());
            }
        }

        #endregion

        #region MonoBehaviour methods

        private void Awake()
        {
            // インスタンスが存在するのに、このインスタンスではない場合（2つ目以降）は破棄.
            if (instance != null && instance != this)
            {
                gameObject.SafeDelete();
            }
        }

        private void OnDestroy()
        {
            // このインスタンスを保持していて、かつ破棄された場合はメンバーを破棄して、
            // インスタンスを廃棄する.
            if (instance == this)
            {
                // Destroying the owning instance unloads every cached bundle and clears the field,
                // so the next Load finds or builds a fresh loader.
                ReleaseAll(false);
                instance = null;
            }
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// インスタンスを生成する.
        /// </summary>
        private static AssetBundleLoader CreateInstance()
        {
            // An existing loader in the scene is reused before a new GameObject named
            // AssetBundleLoader is made.
            var loader = UnityUtility.FindObjectOfType<AssetBundleLoader>();
            if (loader == null)
            {
                loader = UnityUtility.CreateGameObject<AssetBundleLoader>(null, "AssetBundleLoader");
            }

            return loader;
        }

        #endregion
        #region Members

        /// <summary>
        /// URLs whose fetch is in progress, used to make concurrent requests for the same bundle
        /// wait instead of fetching twice.
        /// </summary>
        List<string> loadingAssetBundles = new List<string>();
        Dictionary<string, AssetBundle> loadedAssetBundles = new Dictionary<string, AssetBundle>();

        IObservable<T> LoadAssetAsync<T>(string url, string assetPath, bool autoUnLoad = true) where T : UnityEngine.Object
        {
            // For example, T = Image loads the GameObject and then calls GetComponent<Image>; the
            // result is null if the asset is missing or lacks that component. T exactly Component
            // is not a subclass and takes the else branch.
            if (typeof(T).IsSubclassOf(typeof(Component))) {
                return Observable.FromCoroutine<GameObject> (observer => LoadAssetInternal<GameObject> (observer, url, assetPath, autoUnLoad))
				                 .Select (x => x != null ? x.GetComponent<T> () : null);
            } else {
                return Observable.FromCoroutine<T>(observer => LoadAssetInternal<T>(observer, url, assetPath, autoUnLoad));
            }
        }

        IEnumerator LoadAssetInternal<T>(IObserver<T> observer, string url, string assetPath, bool autoUnLoad) where T : UnityEngine.Object
        {
            AssetBundle bundle = loadedAssetBundles.GetValueOrDefault(url);
            // Only the first request for an uncached URL fetches it; a concurrent request skips
            // straight to the wait loop.
            if ( bundle == null && !loadingAssetBundles.Contains(url))
            {
                loadingAssetBundles.Add(url);
                yield return StartCoroutine(AssetBundleManager.loadAssetBundle(url, result =>
                {
                    bundle = result;
                }));
                // A failed fetch leaves bundle null and caches nothing, so a later Load retries
                // the download.
                if (bundle != null)
                {
                    loadedAssetBundles.Add(url, bundle);
                }
                loadingAssetBundles.Remove(url);
            }
            // Requests that did not fetch poll once per frame until the fetching request removes
            // the URL.
            while (loadingAssetBundles.Contains(url))
            {
                yield return null;
            }

            // ダウンロード時はなんもないが、キャッシュロード時はDictionaryに入っている.
            bundle = loadedAssetBundles.GetValueOrDefault(url);
            if (bundle == null)
            {
                observer.OnError(new InvalidOperationException("AssetBundle load failed: " + url));
                yield break;
            }
            var loadAssetOperation = bundle.LoadAssetAsync(assetPath, typeof(T)).AsAsyncOperationObservable();
            var loadAssetYield = loadAssetOperation.ToYieldInstruction();
            yield return loadAssetYield;

            if (loadAssetYield.HasError == false)
            {
                // The "as T" cast yields null when the asset is absent or of another type, and
                // that null is still emitted through OnNext.
                var asset = loadAssetYield.Result.asset as T;
                if (autoUnLoad == true)
                {
                    // The bundle is released with unloadAllLoadedObjects false, so the asset stays
                    // usable, but the next Load of this URL downloads the bundle again.
                    Release(url);
                }
                observer.OnNext(asset);
                observer.OnCompleted();
            }
            else
            {
                observer.OnError(loadAssetYield.Error);
            }
        }
        #endregion
    }
}
