/*
 * Numbers ranking reward kinds, Weekly at 1 and Mounthly at 2, each with a label.
 */
using Extensions;

namespace Torrenia.Fc.UserBattle {
	/// <summary>
	/// AUBの報酬種別
	/// </summary>
    public enum RewardType {
		[LabelAttribute("週間ランキング", 0)] Weekly = 1,
		[LabelAttribute("月間ランキング", 0)] Mounthly = 2,
	}
}
