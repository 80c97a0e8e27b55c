namespace TORVATRA.Unity
{
	/// <summary>
	/// Field names match the service's JSON keys; banner_show_time is in seconds and is read by
	/// TimeSpan.FromSeconds.
	/// </summary>
	internal struct GetDxpBannerInfoResult
	{
		/// <summary>
		/// 表示するバナー画像のURL
		/// </summary>
		public string banner_url;

		/// <summary>
		/// バナー表示APIのレスポンスに含まれる バナー(正常表示時)クリックカウント用 のURL
		/// </summary>
		public string click_api_url;

		/// <summary>
		/// バナータップ時のリダイレクト先URL
		/// </summary>
		public string redirect_url;

		/// <summary>
		/// バナー表示時間
		/// </summary>
		public int banner_show_time;

		/// <summary>
		/// Null error means none reported; callers check result and error instead of an exception.
		/// </summary>
		public string result;

		public Error error;

		public class Error
		{
			/// <summary>
			/// DXPエラーコード
			/// </summary>
			public string error_code;

			/// <summary>
			/// エラーの詳細:多言語はSDK側で処理する事
			/// </summary>
			public string error_message;
		}
	}
}
