/*
 * Picks the Weekly ranking at 1 or the Mounthly ranking at 2, labeled W and M.
 */
using Extensions;

namespace Torrenia.Fc.UserBattle {
	public enum RankingType {
		[LabelAttribute("W", 0)] Weekly	 = 1,
		[LabelAttribute("M", 0)] Mounthly   = 2,
	}
}
