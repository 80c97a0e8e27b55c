/*
 * Refines a condition: All is 0, and related options share a tens group, such as 40 and 41.
 */
namespace DalsaVio {
	public enum ConditionDetailType {
		All = 0,
		Win = 10,
		Lose = 20,

		Attack = 30,
		GivenAttack = 31,

		More = 40,
		Less = 41,
	}
}
