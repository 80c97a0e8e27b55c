/*
 * Wraps a remote service's HTTP endpoints as observables that each emit one parsed result. Each
 * method except the click call builds a URL from the settings-driven Scheme and Host plus a fixed
 * path and query parameters. Every method sends a GET through CoreApi.RawRequestAsObservable,
 * decodes the body as UTF-8 JSON into its result type, and passes it on only when its result field
 * equals "OK". Any other value raises a DxpException carrying the server's error message and code.
 */
using System;
using System.Collections.Generic;
using TORVATRA.Unity.Json;
using UniRx;
using UnityEngine;

namespace TORVATRA.Unity
{
	internal static class DxpApi
	{
		private const string DxpApiHost = "dxp.example";
		private const string DxpApiHostStaging = "stg-dxp.example";
		private const string DxpApiHostDevelop = "devph2-dxp.example";
		private const string DxpApiHostSandbox = "sbx-dxp.example";

		/// <summary>
		/// The device parameter is always "android_app", whatever platform the caller runs on.
		/// </summary>
		public static IObservable<GetDxpBannerInfoResult> GetDxpBannerInfoAsObservable(string appId , string userId)
		{
			var uriBuilder = new UriBuilder(Scheme, Host);
			NetUtility.AppendEncodedPath(
					uriBuilder,
					"api_show"
			);

			var qp = new Dictionary<string, string> ();
			qp.Add ("banner_app_id", appId);
			qp.Add ("user_id", userId);
			qp.Add ("device", "android_app");

			return CoreApi.RawRequestAsObservable(
					"GET", 
					uriBuilder.ToString(),
					queryParams: qp)
				.Select(
					x => JsonMapper.ToObject<GetDxpBannerInfoResult>(
						System.Text.Encoding.UTF8.GetString(x.body)))
				.Select(
					x => {
						// An exception thrown inside Select reaches subscribers as OnError, so
						// callers get either one OK result or an error, never a non-OK result.
						if(x.result == "OK"){ 
							return x;
						}else{
							throw new DxpException(x.error.error_message, x.error.error_code);
						}
					});
		}

		/// <summary>
		/// The URL is requested exactly as given, so Scheme, Host and extra query parameters are
		/// not applied here.
		/// </summary>
		public static IObservable<SendDxpClickDataResult> SendDxpClickDataAsObservable(string url)
		{
			return CoreApi.RawRequestAsObservable(
					"GET", 
					url)
				.Select(
					x => JsonMapper.ToObject<SendDxpClickDataResult>(
						System.Text.Encoding.UTF8.GetString(x.body)))
				.Select(
					x => {
						if(x.result == "OK"){ 
							return x;
						}else{
							throw new DxpException(x.error.error_message, x.error.error_code);
						}
					});
		}

		public static IObservable<GetConversionResult> GetConversionAsObservable(string appId , string userId)
		{
			var uriBuilder = new UriBuilder(Scheme, Host);
			NetUtility.AppendEncodedPath(
					uriBuilder,
					"get_conversion"
			);

			var qp = new Dictionary<string, string>();
			qp.Add("user_id", userId);
			qp.Add("app_id", appId);

			return CoreApi.RawRequestAsObservable(
					"GET", 
					uriBuilder.ToString(),
					queryParams: qp)
				.Select(
					x => JsonMapper.ToObject<GetConversionResult>(
						System.Text.Encoding.UTF8.GetString(x.body)))
				.Select(
					x => {
					if (x.result == "OK") {
						return x;
					} else {
						throw new DxpException (x.error.error_message, x.error.error_code);
					}
				});
		}

		/// <summary>
		/// Unlike the other builders, this one sends only the conversion id and no app or user id.
		/// </summary>
		public static IObservable<SetIncentiveResult> SetIncentiveAsObservable(string conversionId)
		{
			var uriBuilder = new UriBuilder(Scheme, Host);
			NetUtility.AppendEncodedPath(
				uriBuilder,
				"set_incentive"
			);
			var qp = new Dictionary<string, string>();
			qp.Add("conversion_id", conversionId);

			return CoreApi.RawRequestAsObservable(
					"GET", 
					uriBuilder.ToString(), queryParams: qp)
				.Select(
					x => JsonMapper.ToObject<SetIncentiveResult>(
						System.Text.Encoding.UTF8.GetString(x.body)))
					.Select(
					x => {
					if (x.result == "OK") {
						return x;
					} else {
						throw new DxpException (x.error.error_message, x.error.error_code);
					}
				});
		}

		public static IObservable<GetIncentiveResult> GetIncentiveAsObservable(string appId , string userId)
		{
			var uriBuilder = new UriBuilder(Scheme, Host);
			NetUtility.AppendEncodedPath(
					uriBuilder,
					"get_incentive"
			);

			var qp = new Dictionary<string, string>();
			qp.Add("incentive_app_id", appId);
			qp.Add("incentive_user_id", userId);

			return CoreApi.RawRequestAsObservable(
					"GET", 
					uriBuilder.ToString(), queryParams: qp)
				.Select(
					x => JsonMapper.ToObject<GetIncentiveResult>(
						System.Text.Encoding.UTF8.GetString(x.body)))
					.Select(
					x => {
					if (x.result == "OK") {
						return x;
					} else {
						throw new DxpException (x.error.error_message, x.error.error_code);
					}
				});
		}

		/// <summary>
		/// Depends only on IsDevelop, separately from Host, so a develop flag can pair http with
		/// any host.
		/// </summary>
		private static string Scheme
		{
			get
			{
				if (SdkPlugin.settings.IsDevelop())
				{
					return "http";
				}
				else
				{
					return "https";
				}
			}
		}

		private static string Host
		{
			get
			{
				bool returnStg = false;
				bool returnDevelop = false;
				switch (SdkPlugin.settings.environment.ToLower())
				{
				case "dev":
					returnDevelop = true;
					break;
				case "stg":
					returnStg = true;
					break;
				}

				if (returnDevelop){
					return DxpApiHostDevelop;
				}

				if(returnStg){
					return DxpApiHostStaging;
				}

				// Sandbox is checked only when the environment is neither "dev" nor "stg", so
				// those two win over the sandbox flag.
				return SdkPlugin.settings.IsSandbox() ? DxpApiHostSandbox : DxpApiHost;
			}
		}
	}
}
