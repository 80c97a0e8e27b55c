/*
 * Holds the skill effects currently applied to one battle card, grouped by effect contents type,
 * and turns them into adjusted stats. Effects come in through setSkillModel (a skill action's
 * computed effect), through setSupport/setSupportBuff (a share of a support card's stats) or
 * through DeSerialize. Each effect is filed under the action type it carries. exeSkillCalculation
 * gathers, for each stat, the buff and debuff groups named in the static type lists and hands them
 * with the base value to one shared NormalBuffSkill, whose callback writes the result back.
 * lossEffect prunes effects whose duration runs out at a given timing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UserBattleActiveSkillModel : Model
{
	/// <summary>
	/// Created once in the static constructor and shared by all instances; each call hands it the
	/// effect list and a callback, so per-card effects live only in _activeSkillList.
	/// </summary>
	private static readonly NormalBuffSkill _buffSkillManager;

	/// <summary>
	/// Effect types that feed the attack stat: leader, unit and support buffs plus leader and unit
	/// debuffs. The defense, speed, technique and evade lists below follow the same five-entry
	/// pattern, and getCalculatedValue merges their groups in list order.
	/// </summary>
	private static readonly List<DefsSkill.EffectContentsType> _attackEffectContents = new List<DefsSkill.EffectContentsType>() {
		DefsSkill.EffectContentsType.LeaderAttackBuff, 
		DefsSkill.EffectContentsType.UnitNormalAttackBuff, 
		DefsSkill.EffectContentsType.LeaderAttackDebuff, 
		DefsSkill.EffectContentsType.UnitNormalAttackDebuff, 
		DefsSkill.EffectContentsType.SupportAttackBuff, };

	private static readonly List<DefsSkill.EffectContentsType> _defenseEffectContents = new List<DefsSkill.EffectContentsType>() {
		DefsSkill.EffectContentsType.LeaderDefenseBuff, 
		DefsSkill.EffectContentsType.UnitNormalDefenseBuff, 
		DefsSkill.EffectContentsType.LeaderDefenseDebuff, 
		DefsSkill.EffectContentsType.UnitNormalDefenseDebuff, 
		DefsSkill.EffectContentsType.SupportDefenseBuff, };
	
	private static readonly List<DefsSkill.EffectContentsType> _speedEffectContents = new List<DefsSkill.EffectContentsType>() {
		DefsSkill.EffectContentsType.LeaderSpeedBuff, 
		DefsSkill.EffectContentsType.UnitNormalSpeedBuff, 
		DefsSkill.EffectContentsType.LeaderSpeedDebuff, 
		DefsSkill.EffectContentsType.UnitNormalSpeedDebuff, 
		DefsSkill.EffectContentsType.SupportSpeedBuff, };
	
	private static readonly List<DefsSkill.EffectContentsType> _techniqueEffectContents = new List<DefsSkill.EffectContentsType>() {
		DefsSkill.EffectContentsType.LeaderTechniqueBuff, 
		DefsSkill.EffectContentsType.UnitNormalTechniqueBuff, 
		DefsSkill.EffectContentsType.LeaderTechniqueDebuff, 
		DefsSkill.EffectContentsType.UnitNormalTechniqueDebuff, 
		DefsSkill.EffectContentsType.SupportTechniqueBuff, };

	private static readonly List<DefsSkill.EffectContentsType> _evadeEffectContents = new List<DefsSkill.EffectContentsType>() {
		DefsSkill.EffectContentsType.LeaderEvadeBuff, 
		DefsSkill.EffectContentsType.UnitNormalEvadeBuff, 
		DefsSkill.EffectContentsType.LeaderEvadeDebuff, 
		DefsSkill.EffectContentsType.UnitNormalEvadeDebuff, 
		DefsSkill.EffectContentsType.SupportEvadeBuff, };

	/// <summary>
	/// Keys come from each effect's own _actionType. A key stays after lossEffect empties its list,
	/// so Serialize may write empty arrays.
	/// </summary>
	private Dictionary<DefsSkill.EffectContentsType, List<UserBattleSkillEffectModel>> _activeSkillList = new Dictionary<DefsSkill.EffectContentsType, List<UserBattleSkillEffectModel>>();

	static UserBattleActiveSkillModel() {
		_buffSkillManager = new NormalBuffSkill();
	}

	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		// Reads one array per enum value, keyed by the value's integer as a string. Entries are
		// added to whatever the dictionary already holds, so a second call appends rather than
		// replaces.
		foreach (DefsSkill.EffectContentsType type in System.Enum.GetValues(typeof(DefsSkill.EffectContentsType)))
		{
			foreach (Dictionary<string , object> dicModel in JsonObject.GetListJsonDicForKey(jsonObj, "" + (int)type)) {
				UserBattleSkillEffectModel model = new UserBattleSkillEffectModel();
				model.DeSerialize(dicModel);
				// The group is chosen by the effect's stored _actionType, not by the key the entry
				// was read under, so an entry filed under a mismatched key moves to its own group.
				if (_activeSkillList.ContainsKey((DefsSkill.EffectContentsType)model._actionType)) {
					_activeSkillList[(DefsSkill.EffectContentsType)model._actionType].Add( model );
				} else {
					List<UserBattleSkillEffectModel> effectList = new List<UserBattleSkillEffectModel>();
					effectList.Add( model );
					_activeSkillList.Add( (DefsSkill.EffectContentsType)model._actionType, effectList );
				}
			}
		}
	}
	
	public override Dictionary<string, object> Serialize()
	{
		Dictionary<string , object> jsonObj = new Dictionary<string , object>();
		foreach (KeyValuePair<DefsSkill.EffectContentsType, List<UserBattleSkillEffectModel>> pair in _activeSkillList) {
			List<Dictionary<string, object> > EffectList = new List<Dictionary<string, object> >();
			foreach (UserBattleSkillEffectModel model in pair.Value) {
				EffectList.Add( model.Serialize() );
			}
			jsonObj.Add( "" + (int)pair.Key, EffectList );
		}
		return jsonObj;
	}

	/// <summary>
	/// The action computes the level-scaled value and timings as a dictionary, and that dictionary
	/// is read back into a fresh effect model, so new effects and loaded effects go through the
	/// same DeSerialize path.
	/// </summary>
	public void setSkillModel( UserBattleSkillActionModel action, UserBattleSkillCalculateModel model, UserBattleSkillModel skill, int skillLevel ) {
		UserBattleSkillEffectModel tmpModel = new UserBattleSkillEffectModel();
		tmpModel.DeSerialize( action.SerializeEffect( model, skill, skillLevel ) );
		if ( _activeSkillList.ContainsKey( (DefsSkill.EffectContentsType)tmpModel._actionType ) ) {
			_activeSkillList[(DefsSkill.EffectContentsType)tmpModel._actionType].Add( tmpModel );
		} else {
			List<UserBattleSkillEffectModel> effectList = new List<UserBattleSkillEffectModel>();
			effectList.Add( tmpModel );
			_activeSkillList.Add( (DefsSkill.EffectContentsType)tmpModel._actionType, effectList );
		}
	}

	public void setSupport( UserBattleAnimCardModel support ) {
		support.recalculationStatus();
		setSupportBuff( DefsSkill.EffectContentsType.SupportAttackBuff, support._calculationData._calculationAttack );
		setSupportBuff( DefsSkill.EffectContentsType.SupportDefenseBuff, support._calculationData._calculationDefense );
		setSupportBuff( DefsSkill.EffectContentsType.SupportSpeedBuff, support._calculationData._calculationSpeed );
		setSupportBuff( DefsSkill.EffectContentsType.SupportTechniqueBuff, support._calculationData._calculationTechnique );
		setSupportBuff( DefsSkill.EffectContentsType.SupportEvadeBuff, support._calculationData._calculationEvade );
	}

	public void setSupportBuff(DefsSkill.EffectContentsType type, int value) {
		UserBattleSkillEffectModel tmpModel = new UserBattleSkillEffectModel();
		// The support grants 5% of each stat, truncated toward zero by the int cast: an attack of
		// 1234 gives (int)61.7 = 61, and any stat under 20 gives 0.
		tmpModel.DeSerialize( getSupportBuff(type, (int)(value * 0.05f)) );
		if ( _activeSkillList.ContainsKey( (DefsSkill.EffectContentsType)tmpModel._actionType ) ) {
			_activeSkillList[(DefsSkill.EffectContentsType)tmpModel._actionType].Add( tmpModel );
		} else {
			List<UserBattleSkillEffectModel> effectList = new List<UserBattleSkillEffectModel>();
			effectList.Add( tmpModel );
			_activeSkillList.Add( (DefsSkill.EffectContentsType)tmpModel._actionType, effectList );
		}
	}

	/// <summary>
	/// Builds a flat additive effect that lasts one duration unit and is lost at battle end.
	/// </summary>
	private Dictionary<string , object> getSupportBuff(DefsSkill.EffectContentsType type, int value) {
		return new Dictionary<string , object> () {
			{ DefsJsonKey.Skill.SkillAction.ACTION_TYPE, (int)type },
			{ DefsJsonKey.Skill.SkillAction.CALCULATE_TYPE, DefsSkill.CalculateType.Add },
			{ DefsJsonKey.Skill.SkillAction.CALCULATE_VALUE, value },
			{ DefsJsonKey.Skill.SkillAction.LOSS_EFFECT_TIMING, DefsSkill.LossEffectTimingType.BattleEnd },
			{ DefsJsonKey.Skill.SkillAction.EFFECT_DURATION, 1 },
		};
	}

	public void exeSkillCalculation( UserBattleAnimSkillCalculationCardModel model ) {
		// Each line folds the card's current stat through the matching effect groups; the callback
		// applies the result to the card, so nothing is returned here.
		getCalculatedValue(model._calculationAttack, _attackEffectContents, (int result) => { model.setCalculationAttack(result); } );
		getCalculatedValue(model._calculationDefense, _defenseEffectContents, (int result) => { model.setCalculationDefense(result); });
		getCalculatedValue(model._calculationSpeed, _speedEffectContents, (int result) => { model.setCalculationSpeed(result); });
		getCalculatedValue(model._calculationTechnique, _techniqueEffectContents, (int result) => { model.setCalculationTechnique(result); });
		getCalculatedValue(model._calculationEvade, _evadeEffectContents, (int result) => { model.setCalculationEvade(result); });
	}

	private void getCalculatedValue( int value, List<DefsSkill.EffectContentsType> effectContentsList, UnityEngine.Events.UnityAction<int> callBack ) {
		List<UserBattleSkillEffectModel> skillEffectList = new List<UserBattleSkillEffectModel>();
		foreach ( DefsSkill.EffectContentsType type in effectContentsList ) {
			if ( _activeSkillList.ContainsKey( type ) ) {
				skillEffectList.AddRange( _activeSkillList[type] );
			}
		}
		_buffSkillManager.getCalculatedValue( value, skillEffectList, callBack );
	}

	public void lossEffect(DefsSkill.LossEffectTimingType lossEffectTimingType) {
		foreach (KeyValuePair<DefsSkill.EffectContentsType, List<UserBattleSkillEffectModel>> pair in _activeSkillList) {
			// An effect is dropped when reducedEffectDuration returns true for this timing;
			// effects that return false stay, with whatever change that call made to their
			// duration.
			pair.Value.RemoveAll( tmpSkill => tmpSkill.reducedEffectDuration( lossEffectTimingType ) );
		}
	}
}
