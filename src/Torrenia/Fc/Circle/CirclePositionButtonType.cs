/*
 * Gives circle position buttons the values 1, 4, 6 and 7, each labeled with its Japanese display
 * text.
 */
using Extensions;

namespace Torrenia.Fc.Circle {
	public enum CirclePositionButtonType
	{
		[LabelAttribute("メンバー"	, 0)] Member = 1,
		[LabelAttribute("サブリーダー", 0)] SubLeader = 4,
		[LabelAttribute("アタッカー"	, 0)] Attacker = 6,
		[LabelAttribute("ディフェンダー", 0)] Defender = 7,
	}
}
