/*
 * Picks battle history at 1 or defense history at 2, each with a label.
 */
using Extensions;

namespace Torrenia.Fc.UserBattle
{
	public enum HistoryType
	{
		[LabelAttribute("バトル履歴", 0)] Battle	 = 1,
		[LabelAttribute("防衛履歴" , 0)] Defence	 = 2,
	}
}
