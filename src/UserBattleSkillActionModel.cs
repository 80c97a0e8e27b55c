/*
 * Describes one action of a skill: when it fires, when its effect is lost, and the candidate
 * calculations it may pick from. getSkillCalculateModel chooses one candidate by a level-weighted
 * random roll, and SerializeEffect turns the chosen candidate into the effect dictionary that
 * UserBattleActiveSkillModel reads back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UserBattleSkillActionModel : Model
{
	private List<UserBattleSkillCalculateModel> _calculateList = new List<UserBattleSkillCalculateModel>();

	public int _executeRate;
	public int _executeTiming;
	public int _lossEffectTiming;
	
	/**
     * @brief コンストラクタ
     */
	public UserBattleSkillActionModel() {
		
	}
	
	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		this._executeTiming = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Skill.SkillAction.EXECUTE_TIMING );
		this._lossEffectTiming = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Skill.SkillAction.LOSS_EFFECT_TIMING );
		
		List<Dictionary<string, object> > modelList = JsonObject.GetListJsonDicForKey( jsonObj, DefsJsonKey.Skill.SkillAction.CALCULATE_LIST );

		foreach (Dictionary<string, object> modelJsonObj in modelList) {
			UserBattleSkillCalculateModel tmpModel = new UserBattleSkillCalculateModel();
			tmpModel.DeSerialize(modelJsonObj);
			_calculateList.Add( tmpModel );
		}
	}
	
	public override Dictionary<string , object> Serialize()
	{
		List<Dictionary<string, object> > modelList = new List<Dictionary<string, object> >();
		foreach (UserBattleSkillCalculateModel model in _calculateList) {
			modelList.Add( model.Serialize() );
		}
		
		Dictionary<string , object> jsonObj = new Dictionary<string , object>() {
			{ DefsJsonKey.Skill.SkillAction.EXECUTE_TIMING, _executeTiming },
			{ DefsJsonKey.Skill.SkillAction.LOSS_EFFECT_TIMING, _lossEffectTiming },
			{ DefsJsonKey.Skill.SkillAction.CALCULATE_LIST, modelList },
		};
		return jsonObj;
	}

	public Dictionary<string , object> SerializeEffect ( UserBattleSkillCalculateModel model, UserBattleSkillModel skill, int skillLevel) {
		// Levels start at 1, so level 1 adds no steps above the minimum.
		int tmpSkillLevel = skillLevel - 1;

		float calculateValue;
		// A level max of 1 has no step, so the value stays at the minimum.
		float diff = ( skill._levelMax == 1 ) ? 0f : ( model._calculateMaxValue - model._calculateMinValue ) / ( skill._levelMax - 1f );

		// Leader skills ignore the level and always use the minimum. For other skills with min 10,
		// max 30, level max 5 and level 3: diff = 20 / 4 = 5, so the value is 10 + 5 × 2 = 20.
		if ( skill._skillType == UserBattleSkillModel.SkillType.LEADER ) {
			calculateValue = model._calculateMinValue;
		} else {
			calculateValue = model._calculateMinValue + diff * tmpSkillLevel;
		}
		
		Dictionary<string , object> jsonObj = new Dictionary<string , object>() {
			{ DefsJsonKey.Skill.SkillAction.ACTION_TYPE, model._actionType },
			{ DefsJsonKey.Skill.SkillAction.CALCULATE_TYPE, model._calculateType },
			{ DefsJsonKey.Skill.SkillAction.CALCULATE_VALUE, calculateValue },
			{ DefsJsonKey.Skill.SkillAction.LOSS_EFFECT_TIMING, _lossEffectTiming },
			{ DefsJsonKey.Skill.SkillAction.EFFECT_DURATION, model._effectDuration },

		};
		return jsonObj;
	}

	/// <summary>
	/// Picks a candidate by cumulative weights. Each weight is minRate plus the rate span scaled by
	/// skillLevel / maxSkillLevel, truncated to int, and a candidate wins when the roll falls in
	/// (previous total, running total].
	/// </summary>
	public UserBattleSkillCalculateModel getSkillCalculateModel(int maxSkillLevel, int skillLevel) {
		int minValue = 0;
		int maxValue = 0;
		// The integer Random.Range excludes its upper bound, so the roll is 1 to 99.
		int randomValue = Random.Range(1, 100);
		
		foreach ( UserBattleSkillCalculateModel model in _calculateList ) {
			maxValue = maxValue + model._calculateMinRate + (int)( ( model._calculateMaxRate - model._calculateMinRate ) * ( (float)skillLevel / (float)maxSkillLevel ) );
			if ( maxValue >= randomValue && randomValue > minValue ) {
				return model;
			}
			minValue = minValue + model._calculateMinRate + (int)( ( model._calculateMaxRate - model._calculateMinRate ) * ( (float)skillLevel / (float)maxSkillLevel ) );
		}
		// Reached when the weights sum below the roll, e.g. weights 30 and 50 leave rolls 81 to 99
		// here; an empty list makes this index throw.
		return _calculateList[0];
	}
}
