/*
 * Picks selling one item, value 0, or selling all, value 1.
 */
namespace Torrenia.Fc.Present {
	/// <summary>売却処理のタイプ</summary>
	public enum SellType{
		Single = 0,
		All = 1,
	}
}
