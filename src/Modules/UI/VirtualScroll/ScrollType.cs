namespace Modules.UI.VirtualScroll {
	/// <summary>
	/// スクロールの方式を定義する
	/// </summary>
	public enum ScrollType {
		/** スクロールに制限あり */
		Limited,

		/** 制限無くループする */
		Loop

	}

}
