/*
 * Shows a banner that gets its info from the DXP API, downloads the image that info names and
 * fades it in. It then keeps refreshing: after each show time it fetches again, fades the old
 * image out, swaps in the new one and fades it back in. Start does the first fetch and passes the
 * texture to StartShowingBanner, which runs the refresh loop. Both set the shared
 * currentBannerInfo only after an image has arrived, so taps and show-time waits use the info of
 * the picture on screen. Tapping the image posts to the click URL and then opens the redirect; the
 * close button fades everything out and destroys the object.
 */
using JsonFx.Json;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

namespace TORVATRA.Unity
{
    public class DxpBanner : MonoBehaviour
    {
        /// <summary>
        /// Time limit for each API call or image download; with RetryInterval, a fetch that hangs
        /// is dropped after 15 seconds and tried again 10 seconds later, about 25 seconds after it
        /// began.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(15);
        /// <summary>
        /// Wait before each new attempt at a failed fetch or download.
        /// </summary>
        private static readonly TimeSpan RetryInterval = TimeSpan.FromSeconds(10);
        /// <summary>
        /// Length passed to every fade tween, both for the image swap and for the whole banner.
        /// </summary>
        private const float FadeDuration = 0.3f;

        // 基本バナー（常に見えてる一番下のレイヤー）
        public CanvasGroup Banner;

        // 基本バナー上のレイヤー（banner_urlで取ってきたバナー画像 + 閉じるボタン）
        public RawImage BannerImage;
        public Button BannerImageButton;
        public Button CloseButton;

        /// <summary>
        /// Default struct with null URLs until the first image has downloaded, so the tap filter in
        /// Awake ignores taps until then.
        /// </summary>
        GetDxpBannerInfoResult currentBannerInfo;


        void Awake()
        {
            // Hidden and fully transparent until the first image is ready, so the first fade-in
            // starts from zero.
            Banner.gameObject.SetActive(false);
            Banner.alpha = 0f;

            // First takes one tap, and RepeatUntilDestroy subscribes again only after the click
            // call, the redirect or toast, and the one-second Delay have finished, so taps in that
            // window are dropped, not queued; a failed call becomes an empty stream after the
            // toast, so the chain completes and repeats instead of ending.
            BannerImageButton.OnClickAsObservable()
                .Where(_ => !String.IsNullOrEmpty(currentBannerInfo.redirect_url))
                .First()
                .SelectMany(_ => SendDxpClickDataAsObservable().Timeout(Timeout).Do(x =>
                {
                    // リダイレクト開始
                    SdkPlugin.nativeBridge.OpenBannerItem(currentBannerInfo.redirect_url);
                }).Catch<SendDxpClickDataResult, Exception>(ex =>
                {
                    return SdkPlugin.nativeBridge.ShowToastAsObservable("通信が不安定です。しばらく経ってから再度試して下さい。")
                        .SelectMany(Observable.Empty<SendDxpClickDataResult>());
                }).Delay(TimeSpan.FromSeconds(1)))
                .RepeatUntilDestroy(gameObject)
                .Subscribe();

            // Only the first tap counts, and the object is destroyed only after the fade-out has
            // completed.
            CloseButton.OnClickAsObservable()
                .First()
                .SelectMany(_ => FadeOutEntireBannerAsObservable())
                .Subscribe(_ =>
                {
                    // 破棄
                    Destroy(gameObject);
                });
        }

        void Start()
        {
            // Info and image are retried separately: a failed download repeats only the download
            // for the same info, not the info fetch, and ObserveOnMainThread keeps the download
            // coroutine and the field write on Unity's main thread.
            GetDxpBannerInfoAsObservable().Timeout(Timeout)
                .OnErrorRetry((Exception ex) =>
                {
                    Logger.LogException(ex);
                }, RetryInterval)
                .ObserveOnMainThread()
                .SelectMany(x => {
                    return DownloadImageAsObservable(x.banner_url)
                        .Timeout(Timeout)
                        .OnErrorRetry((Exception ex) =>
                        {
                            Logger.LogException(ex);
                        }, RetryInterval)
                        .Do(_ =>
                        {
                            // Set only once the image has arrived, before StartShowingBanner reads
                            // banner_show_time for its first wait.
                            currentBannerInfo = x;
                        });
                })
                .Subscribe(StartShowingBanner)
                .AddTo(gameObject);
        }

        /// <summary>
        /// Fades the whole banner in, waits banner_show_time seconds, then loops: fetch, download,
        /// image fade-out, swap, image fade-in, wait again; the waits read currentBannerInfo
        /// through a lambda, not a fixed value.
        /// </summary>
        void StartShowingBanner(Texture2D texture)
        {
            // Holds the downloaded texture through the fade-out, so the swap happens only once the
            // old image is invisible.
            Texture2D nextImage = null;

            BannerImage.texture = texture;
            Banner.gameObject.SetActive(true);

            // 表示開始
            FadeInEntireBannerAsObservable().Delay(() => TimeSpan.FromSeconds(
                        currentBannerInfo.banner_show_time))
                .SelectMany(_ =>
                {
                    // 表示が続く限り、定期的にAPI叩いてバナー情報更新
                    return GetDxpBannerInfoAsObservable().Timeout(Timeout)
                        .OnErrorRetry((Exception ex) =>
                        {
                            // A failed refresh is retried while the current image and its info
                            // stay on screen, because the fade-out starts only after a new image
                            // has downloaded.
                            Logger.LogException(ex);
                        }, RetryInterval)
                        .ObserveOnMainThread()
                        .SelectMany(x =>
                        {
                            // 表示時間が変わった場合は、次回表示以降に反映される

                            return DownloadImageAsObservable(x.banner_url)
                                .Timeout(Timeout)
                                .OnErrorRetry((Exception ex) =>
                                {
                                    Logger.LogException(ex);
                                }, RetryInterval)
                                .Do(tex =>
                                {
                                    // 裏で画像のダウンロード
                                    nextImage = tex;
                                })
                                .SelectMany(FadeOutBannerImageAsObservable())
                                .Do(__ =>
                                {
                                    // フェードアウト完了後に画像スワップ
                                    BannerImage.texture = nextImage;
                                })
                                .Do(__ =>
                                {
                                    // Updated after the swap, while the new image fades in, so
                                    // from here on a tap uses the new redirect and click URLs.
                                    currentBannerInfo = x;
                                })
                                .SelectMany(FadeInBannerImageAsObservable());
                        })
                        .Delay(() => TimeSpan.FromSeconds(
                            currentBannerInfo.banner_show_time))
                        .RepeatUntilDestroy(gameObject);
                })
                .Subscribe()
                .AddTo(gameObject); // DxpBannerが破棄されたら表示更新止める
        }

        /// <summary>
        /// Defer waits until subscription to call the API, so each retry and each pass of the loop
        /// sends a new request with the app and user ids current at that moment.
        /// </summary>
        IObservable<GetDxpBannerInfoResult> GetDxpBannerInfoAsObservable()
        {
            return Observable.Defer(() => DxpApi.GetDxpBannerInfoAsObservable(
                    SdkPlugin.settings.appId,
                    SdkPlugin.loginInfo.userId));
        }

        /// <summary>
        /// Deferred so the click URL is read when the tap happens, from the banner info current at
        /// that time.
        /// </summary>
        IObservable<SendDxpClickDataResult> SendDxpClickDataAsObservable()
        {
            return Observable.Defer(() => DxpApi.SendDxpClickDataAsObservable(
                currentBannerInfo.click_api_url));
        }

        /// <summary>
        /// Turns the coroutine into an observable that emits one texture and completes, or errors
        /// when WWW reports an error.
        /// </summary>
        static IObservable<Texture2D> DownloadImageAsObservable(string url)
        {
            return Observable.FromCoroutine<Texture2D>((observer) => DownloadImage(observer, url));
        }

        static IEnumerator DownloadImage(IObserver<Texture2D> observer, string url)
        {
            // The using block disposes the WWW after the texture or the error has been passed on.
            using (var www = new WWW(url))
            {
                yield return www;
                if (!String.IsNullOrEmpty(www.error))
                {
                    observer.OnError(new Exception(www.error));
                    yield break;
                }
                // A non-readable texture can be shown but its pixels cannot be read from script.
                observer.OnNext(www.textureNonReadable);
                observer.OnCompleted();
            }
        }

        /// <summary>
        /// バナー画像のフェードインのObservable
        /// </summary>
        IObservable<Unit> FadeInBannerImageAsObservable()
        {
            // Color is a struct, so alpha is changed on a copy and assigned back; on completion it
            // is set to exactly 1, and LastOrDefault reduces the frames to one Unit at the end so
            // callers can chain after the whole fade.
            var image = BannerImage;
            return Tween.QuadEaseOut(image.gameObject.UpdateAsObservable(), 0f, 1f, FadeDuration)
                .Do(x =>
                {
                    var c = image.color;
                    c.a = x;
                    image.color = c;
                }, () =>
                {
                    var c = image.color;
                    c.a = 1f;
                    image.color = c;
                }).AsUnitObservable().LastOrDefault();
        }

        /// <summary>
        /// バナー画像のフェードアウトのObservable
        /// </summary>
        IObservable<Unit> FadeOutBannerImageAsObservable()
        {
            // Mirrors the fade-in toward alpha 0; the texture swap in StartShowingBanner waits for
            // its single completion value.
            var image = BannerImage;
            return Tween.QuadEaseIn(image.gameObject.UpdateAsObservable(), 1f, -1f, FadeDuration)
                .Do(x =>
                {
                    var c = image.color;
                    c.a = x;
                    image.color = c;
                }, () =>
                {
                    var c = image.color;
                    c.a = 0f;
                    image.color = c;
                }).AsUnitObservable().LastOrDefault();
        }

        /// <summary>
        /// バナー全体のフェードインのObservable
        /// </summary>
        IObservable<Unit> FadeInEntireBannerAsObservable()
        {
            // Fades the CanvasGroup, which dims the image and buttons together; alpha is set to
            // exactly 1 on completion.
            var banner = Banner;
            return Tween.QuadEaseOut(banner.gameObject.UpdateAsObservable(), 0f, 1f, FadeDuration)
                .Do(x =>
                {
                    banner.alpha = x;
                }, () =>
                {
                    banner.alpha = 1f;
                }).AsUnitObservable().LastOrDefault();
        }

        /// <summary>
        /// バナー全体のフェードアウトのObservable
        /// </summary>
        IObservable<Unit> FadeOutEntireBannerAsObservable()
        {
            // Used only by the close button, and reaches alpha 0 before the object is destroyed.
            var banner = Banner;
            return Tween.QuadEaseIn(banner.gameObject.UpdateAsObservable(), 1f, -1f, FadeDuration)
                .Do(x =>
                {
                    banner.alpha = x;
                }, () =>
                {
                    banner.alpha = 0f;
                }).AsUnitObservable().LastOrDefault();
        }
    }
}
