/*
 * Numbers circle search filters from 0, with Recommended set apart at -1.
 */
namespace Torrenia.Fc.Circle {
    public enum SearchType
    {
		None = 0,
		FriendsOnly = 1,
		Beginner = 2,
		HeavyBilling = 3,
		Comfortably = 4,
		Seriously = 5,
		
		Recommended = -1
    }
}
