namespace TORVATRA.Unity
{
	/// <summary>
	/// JSON-mapped; field names must stay equal to the service's response keys.
	/// </summary>
	internal struct SetIncentiveResult
	{
		/// <summary>
		/// (正常時/エラー時) * DXPで処理し自アプリ向け以外の数字は返さない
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
