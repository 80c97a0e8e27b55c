/*
 * Lists the kinds of effect an ability can produce when it fires; None is 0 and the rest run from
 * 1 to 16.
 */
namespace DalsaVio {
	/// <summary>
	/// アビリティ発動時の種別
	/// </summary>
	public enum ActionType {
		None = 0,

		HP = 1,
		Attack = 2,
		Defense = 3,
		Recovery = 4,
		Critical = 5,
		Avoid = 6,
		SkillExe = 7,
		HPRecovery=8,
		NonDamage=9,
		DirectAttack=10,

		DamageRecovery = 11,
		GivenDamageRecovery = 12,		
		AttackDamage = 13,
		DamageHPDamage = 14,
		CriticalAttack = 15,
		ReRaise = 16,
	}
}
