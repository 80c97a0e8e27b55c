namespace Torrenia.Fc.Present {
	/// <summary>
	/// ビューステータス
	/// </summary>
	public enum ViewState{
		/// <summary>
		/// Receive is 0, so a default view is Receive.
		/// </summary>
		Receive = 0,	//受け取りビュー
		Sell = 1,		//売却ビュー
    }
}
