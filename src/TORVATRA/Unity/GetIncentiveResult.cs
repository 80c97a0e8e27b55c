namespace TORVATRA.Unity
{
	/// <summary>
	/// JSON-mapped; data may be null or empty when no mail exists, so iterate defensively.
	/// </summary>
	internal struct GetIncentiveResult
	{
		/// <summary>
		/// (正常時/エラー時)DXPで処理し自アプリ向け以外の数字は返さない
		/// </summary>
		public string result;

		/// <summary>
		/// 自アプリ向けメール数、最大10件程json返却
		/// </summary>
		public Data[] data;

		public Error error;

		/// <summary>
		/// One incoming mail entry; names follow the service JSON keys exactly, including camelCase
		/// here.
		/// </summary>
		public class Data
		{
			/// <summary>
			/// Kvsで書き込んだメールを受け取りたいアカウント
			/// </summary>
			public string userId;

			/// <summary>
			/// 配布者のアプリID
			/// </summary>
			public string fromAppId;
		}

		public class Error
		{
			/// <summary>
			/// DXPエラーコード
			/// </summary>
			public string error_code;

			/// <summary>
			/// エラーの詳細: 多言語はSDK側で処理する事
			/// </summary>
			public string error_message;
		}
	}
}
