/*
 * Numbers the circle member screen views, from Members at 0 to Approval at 3.
 */
namespace Torrenia.Fc.Circle {
	public enum CircleMembersViewType {
		Members = 0,
		Invite = 1,
		Invited = 2,
		Approval = 3,
	}
}
