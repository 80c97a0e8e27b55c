// Stands in for the TORVATRA SDK's plugin entry (SdkPlugin, SdkSettings, the native bridge) and the
// older Torvatra facade. Sign-in and the portal's pages are services not rebuilt here: no user is
// ever signed in, no recommended game is offered and no portal page opens.
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

namespace TORVATRA.Unity
{
	public class SdkSettings
	{
		public string appId = string.Empty;
		public string consumerKey = string.Empty;
		public string consumerSecret = string.Empty;
		/// <summary>"dev", "stg", or empty for release.</summary>
		public string environment = string.Empty;
		public bool isSandbox;

		public bool IsSandbox() { return isSandbox; }
		public bool IsDevelop() { return environment.ToLower() == "dev"; }
	}

	public class NativeBridge
	{
		public IObservable<List<RecommendedGame>> GetRecommendedGamesAsObservable()
		{
			return Observable.Return(new List<RecommendedGame>());
		}

		public void OpenRecommendedGame(string appId) { }

		public void OpenBannerItem(string redirectUrl) { }

		public IObservable<UniRx.Unit> ShowToastAsObservable(string message)
		{
			Debug.Log(message);
			return Observable.ReturnUnit();
		}
	}

	public static class SdkPlugin
	{
		public static SdkSettings settings = new SdkSettings();
		/// <summary>Never signed in: empty user id and tokens.</summary>
		public static LoginInfo loginInfo;
		public static NativeBridge nativeBridge = new NativeBridge();
		/// <summary>Where the portal's social REST API lives (a setting, loopback by default).</summary>
		public static SocialApiInfo socialApiPath = new SocialApiInfo(false, "http", "localhost", "social/rest");

		public static void OpenUpgradeDialogForGuest() { }
	}

	[Obsolete("use TORVATRA.Unity.SdkPlugin instead.")]
	public static class Torvatra
	{
		public static class Settings
		{
			public static string UserId { get { return SdkPlugin.loginInfo.userId; } }
			public static string AppId { get { return SdkPlugin.settings.appId; } }
		}

		public static void OpenUpgradeDialogForGuest() { SdkPlugin.OpenUpgradeDialogForGuest(); }

		internal static void OpenWebView(WebViewPage page, string url) { }
	}
}
