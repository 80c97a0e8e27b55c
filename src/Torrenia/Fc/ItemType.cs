/*
 * Numbers item kinds: Card is 0, Item 1 and Equipment 2, with None at -1.
 */
namespace Torrenia.Fc {
	public enum ItemType {
		None = -1,
		Card = 0,
		Item = 1,
		Equipment = 2
	}
}
