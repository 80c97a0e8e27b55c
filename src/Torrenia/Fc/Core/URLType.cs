namespace Torrenia.Fc.Core {
	/// <summary>
	/// サーバーの種別
	/// </summary>
	public enum URLType {
		/// <summary>開発環境</summary>
		Development = 0,

		/// <summary>テスト環境</summary>
		Test = 1,

		/// <summary>リリース環境</summary>
		Release = 2,

		/// <summary>パーチェス環境</summary>
		Purchase = 3,
	}
}
