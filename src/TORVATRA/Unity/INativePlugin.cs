/*
 * Declares the SDK feature set: login, settings and social API info as read-only properties,
 * screen-opening calls that return nothing, and three calls that report back through UniRx
 * observables, for web view events, recommended games and toast completion.
 */
using System;
using System.Collections.Generic;
using UniRx;

namespace TORVATRA.Unity
{
    /// <summary>
    /// SDK機能セット
    /// </summary>
    interface INativePlugin
    {
        LoginInfo loginInfo { get; }
        SdkSettings settings { get; }
        SocialApiInfo socialApiInfo { get; }

        IObservable<WebViewEvent> OpenWebViewAsObservable(WebViewPageKind kind, string url);
        void OpenGameStore();
        void OpenMyGames();
        void OpenInformation();
        void OpenTermsOfServiceView();

        IObservable<List<RecommendedGame>> GetRecommendedGamesAsObservable();
        void OpenRecommendedGame(string appId);
        void OpenUpgradeDialogForGuest();
        void OpenOfferWallAsDialog();
        void OpenOfferWallAsFullScreen();
        void OpenBannerItem(string redirectUrl);

        IObservable<Unit> ShowToastAsObservable(string message);
    }
}
