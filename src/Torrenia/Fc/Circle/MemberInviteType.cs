/*
 * Numbers invite lists 1 to 3, each tagged with a display label.
 */
using Extensions;

namespace Torrenia.Fc.Circle {
    public enum MemberInviteType
	{
		[LabelAttribute("おすすめ" , 0)] RecommendMember = 1,
		[LabelAttribute("フレンド" , 0)] FriendMember = 2,
		[LabelAttribute("バトル"  , 0)] BattleMember = 3,
	}
}
