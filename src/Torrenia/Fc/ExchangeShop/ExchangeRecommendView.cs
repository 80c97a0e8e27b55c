/*
 * Full-screen view showing a recommendation image loaded from an asset bundle. Initialize runs
 * once to hide everything and wire the close button. Open slides the main menu out, keeps the URL
 * and returns an observable that runs Prepare as a coroutine. Prepare shows the loading screen and
 * the view, waits for the sprite, then removes the mask and ends loading. Close hides the view and
 * brings back the title and main menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using UniRx;
using Extensions;
using System.Collections;

namespace Torrenia.Fc.ExchangeShop
{
    public class ExchangeRecommendView : MonoBehaviour
    {
        [SerializeField]
        Image recommendImage;

        [SerializeField]
        ButtonExtension closeButton;

        [SerializeField]
        Image touchProtection;

        [SerializeField]
        Image mask;

        string assetUrl = string.Empty;

        public IObservable<Unit> Initialize()
        {
            touchProtection.SetActive(false);
            // The subscription is tied to this object's lifetime through AddTo.
            closeButton.Button.OnClickAsObservable().Subscribe(_ => Close()).AddTo(this);
            closeButton.SetActive(false);
            recommendImage.SetActive(false);

            return Observable.ReturnUnit();
        }

        public IObservable<Unit> Open(string assetUrl)
        {
            SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true, true);
            this.assetUrl = assetUrl;

            // Prepare reads assetUrl, so the field is set before the coroutine starts.
            return Observable.FromCoroutine(() => Prepare()).AsUnitObservable();
        }

        IEnumerator Prepare()
        {
            // ロード画面開始
            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();

            SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.SetTitleActive(false);

            touchProtection.SetActive(true);
            recommendImage.SetActive(true);
            closeButton.SetActive(true);
            mask.SetActive(true);

            // With false, a failed load does not throw inside the coroutine, so the mask is
            // removed and loading still ends.
            yield return LoadAssetRecommendImage().ToYieldInstruction(false);
            mask.SetActive(false);

            // ロード画面終了
            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();
        }

        IObservable<Unit> LoadAssetRecommendImage()
        {
            // Every bundle is read for a sprite asset with this fixed name.
            string assetName = "rec";
            // The sprite is assigned first, then the bundle at this URL is released.
            return AssetBundleLoader.Load<Sprite>(assetUrl, assetName)
                .Do(x => recommendImage.sprite = x)
                .Do(x => AssetBundleLoader.Release(assetUrl))
                .AsUnitObservable();
        }

        void Close()
        {
            touchProtection.SetActive(false);
            closeButton.SetActive(false);
            recommendImage.SetActive(false);

            SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.SetTitleActive(true);
            SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);
        }
    }
}
