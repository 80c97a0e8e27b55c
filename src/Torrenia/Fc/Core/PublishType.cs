namespace Torrenia.Fc.Core {
	/// <summary>
	/// ストアの種別
	/// </summary>
	public enum PublishType {
		/// <summary>指定なし</summary>
		None = 0,

		/// <summary>Apple</summary>
		iOS = 1,

		/// <summary>Android Google Play</summary>
		Android = 2,

		/// <summary>Android TORVATRA Store</summary>
		AndroidTORVATRA = 3,

		/// <summary>Android Xエディション</summary>
		AndroidXEdition = 4,

		/// <summary>Android TORVATRA StoreXエディション</summary>
		AndroidDMMXEdition = 5,

		/// <summary>WebGLDMM</summary>
		WebGLDMM = 6,
		/// <summary>WebGLXエディション</summary>
		WebGLDMMXEdition = 7,

		/// <summary>Purchase</summary>
		Purchase = 8,
	}
}
