namespace Torrenia.Fc.Command {
	/// <summary>
	/// キー入力時のボタンの入力種別
	/// </summary>
	public enum ButtonKeyType {
		/// <summary>
		/// Starts at 1, so 0 is no key.
		/// </summary>
		Up = 1,		// 上
		Right = 2,	// 右
		Down = 3,	// 下
		Left = 4,	// 左
		A = 5,	// A
		B = 6,	// B
	}
}
