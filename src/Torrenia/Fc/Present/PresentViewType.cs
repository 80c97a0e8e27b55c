/*
 * Picks the present screen view, either gifts at 1 or history at 2.
 */
namespace Torrenia.Fc.Present
{
	public enum PresentViewType
	{
		Gifts = 1,
		History = 2,
	}
}
