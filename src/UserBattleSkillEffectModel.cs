/*
 * Holds an active skill effect with its remaining duration and converts it to and from a
 * JSON-style dictionary using the same SkillAction keys.
 */
using System.Collections.Generic;

public class UserBattleSkillEffectModel : Model
{
	public int _actionType ;
	public int _calculateType ;
	public float _calculateValue ;
	public int _lossEffectTiming ;
	public int _effectDuration ;

	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		_actionType = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.Skill.SkillAction.ACTION_TYPE);
		_calculateType = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.Skill.SkillAction.CALCULATE_TYPE);
		_calculateValue = (float)JsonObject.GetDoubleForKey(jsonObj , DefsJsonKey.Skill.SkillAction.CALCULATE_VALUE);
		_lossEffectTiming = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.Skill.SkillAction.LOSS_EFFECT_TIMING);
		_effectDuration = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.Skill.SkillAction.EFFECT_DURATION);
	}

	/// <summary>
	/// このメソッドは消去の前に呼び出すのもかならずこのメソッドをコールしてから消去させる
	/// </summary>
	public bool reducedEffectDuration(DefsSkill.LossEffectTimingType lossEffectTimingType) {
		if (this._lossEffectTiming == (int)lossEffectTimingType)
		{
			this._effectDuration--;
		}
		return this._effectDuration <= 0 ? true : false;
	}

	public override Dictionary<string, object> Serialize(){
		Dictionary<string, object> jsonObj = new Dictionary<string, object>()
		{
			{ DefsJsonKey.Skill.SkillAction.ACTION_TYPE , _actionType},
			{ DefsJsonKey.Skill.SkillAction.CALCULATE_TYPE , _calculateType},
			{ DefsJsonKey.Skill.SkillAction.CALCULATE_VALUE , _calculateValue},
			{ DefsJsonKey.Skill.SkillAction.LOSS_EFFECT_TIMING , _lossEffectTiming},
			{ DefsJsonKey.Skill.SkillAction.EFFECT_DURATION , _effectDuration},
		};
		return jsonObj;
	}
}
