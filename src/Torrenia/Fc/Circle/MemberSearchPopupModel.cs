namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// The kind of user the member search popup lists for inviting. NowSearchType is static, so
	/// the choice outlives the popup and the members screen.
	/// </summary>
	public class MemberSearchPopupModel
	{
		public static MemberInviteType NowSearchType { get; private set; } = MemberInviteType.RecommendMember;

		public void changeSearchType(MemberInviteType type)
		{
			NowSearchType = type;
		}
	}
}
