/*
 * Numbers skill effects in blocks: leader effects from 0, unit effects from 101, facility effects
 * from 801 and support buffs from 1001; the tens digit picks the stat, from attack at 0 to evade
 * at 40.
 */
namespace DefsSkill {
	public enum EffectContentsType {
		LeaderAttackBuff = 0,
		LeaderAttackDebuff = 1,

		LeaderDefenseBuff = 10,
		LeaderDefenseDebuff = 11,

		LeaderSpeedBuff = 20,
		LeaderSpeedDebuff = 21,

		LeaderTechniqueBuff = 30,
		LeaderTechniqueDebuff = 31,

		LeaderEvadeBuff = 40,
		LeaderEvadeDebuff = 41,

		/// <summary>
		/// Here a buff adds 1 and a debuff adds 2, unlike the leader codes' 0 and 1, so unit speed
		/// debuff is 120 + 2 = 122.
		/// </summary>
		UnitNormalAttackBuff = 101,
		UnitNormalAttackDebuff = 102,
		UnitNormalDefenseBuff = 111,
		UnitNormalDefenseDebuff = 112,
		UnitNormalSpeedBuff = 121,
		UnitNormalSpeedDebuff = 122,
		UnitNormalTechniqueBuff = 131,
		UnitNormalTechniqueDebuff = 132,
		UnitNormalEvadeBuff = 141,
		UnitNormalEvadeDebuff = 142,

		FacilityNormalAttackBuff = 801,
		FacilityNormalAttackDebuff = 802,
		FacilityNormalDefenseBuff = 811,
		FacilityNormalDefenseDebuff = 812,
		FacilityNormalSpeedBuff = 821,
		FacilityNormalSpeedDebuff = 822,
		FacilityNormalTechniqueBuff = 831,
		FacilityNormalTechniqueDebuff = 832,
		FacilityNormalEvadeBuff = 841,
		FacilityNormalEvadeDebuff = 842,

		SupportAttackBuff = 1001,
		SupportDefenseBuff = 1002,
		SupportSpeedBuff = 1003,
		SupportTechniqueBuff = 1004,
		SupportEvadeBuff = 1005,
	}
}
