namespace TORVATRA.Unity
{
	/// <summary>
	/// JSON-mapped result; field names must match the service's keys exactly, so renaming them
	/// breaks deserialization.
	/// </summary>
	internal struct GetConversionResult
	{
		/// <summary>
		/// リワードメールの通し番号。
		/// このIDを使って複数回報酬を受取る事を防げます。
		/// </summary>
		public string conversion_id;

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
