/*
 * Holds the JSON key strings for card stat and effect-counter fields as static readonly values, so
 * callers share one spelling per key.
 */
using UnityEngine;

public class UserBattleJsonKey {
	public static readonly string APPLY_HP = "apply_hp";
	public static readonly string APPLY_ATTACK = "apply_attack";
	public static readonly string APPLY_CRITICAL_PER = "apply_critical_per";
	/// <summary>
	/// Unlike its neighbours, this value has no apply_ prefix; CardData likewise has a
	/// _critical_attack field with no apply_ twin.
	/// </summary>
	public static readonly string APPLY_CRITICAL_ATTACK = "critical_attack";
	public static readonly string APPLY_DEFENSE = "apply_defense";
	public static readonly string APPLY_RECOVERY = "apply_recovery";
	
	/// <summary>
	/// These four keys match CardData's recovery field names without the leading underscore.
	/// </summary>
	public static readonly string DAMAGE_RECOVERY_PER = "damageRecoveryPer";
	public static readonly string DAMAGE_RECOVERY_CNT = "damageRecoveryCnt";
	public static readonly string GIVEN_DAMAGE_RECOVERY_PER = "givenDamageRecoveryPer";
	public static readonly string GIVEN_DAMAGE_RECOVERY_CNT = "givenDamageRecoveryCnt";
	
	public static readonly string ISAVOIDANCE = "isAvoidance";
	public static readonly string AVOIDANCE_CNT = "avoidanceCnt";
	
	public static readonly string ISRERAISE = "isReraise";
	public static readonly string RERAISE_CNT = "reraiseCnt";

	public static readonly string SKILL_BROBABILITY = "skillProbability";

}
