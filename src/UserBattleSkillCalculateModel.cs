/*
 * Holds the calculation settings of a skill action and converts them to and from a JSON-style
 * dictionary. DeSerialize reads ten values under DefsJsonKey.Skill.SkillAction keys through
 * JsonObject getters. Serialize writes the same ten keys back, so one object round-trips with the
 * same key set.
 */
using System.Collections.Generic;

public class UserBattleSkillCalculateModel : Model
{
	public int _actionType ;
	public int _calculateType ;
	public int _direction ;
	public int _directionCharaId ;
	public int _element ;
	public int _effectDuration ;
	public float _calculateMinValue ;
	public int _calculateMinRate ;
	public float _calculateMaxValue ;
	public int _calculateMaxRate ;

	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		_actionType = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.Skill.SkillAction.ACTION_TYPE);
		_calculateType = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.Skill.SkillAction.CALCULATE_TYPE);
		_direction = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.Skill.SkillAction.DIRECTION);
		_directionCharaId = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.Skill.SkillAction.DIRECTION_CHARA_ID);
		_element = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.Skill.SkillAction.ELEMENT);
		_effectDuration = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.Skill.SkillAction.EFFECT_DURATION);
		// The value fields are read as double and narrowed to float, so a value like 0.1 comes
		// back from Serialize as the nearest float rather than the exact double.
		_calculateMinValue = (float)JsonObject.GetDoubleForKey(jsonObj , DefsJsonKey.Skill.SkillAction.CALCULATE_MIN_VALUE);
		_calculateMinRate = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.Skill.SkillAction.CALCULATE_MIN_RATE);
		_calculateMaxValue = (float)JsonObject.GetDoubleForKey(jsonObj , DefsJsonKey.Skill.SkillAction.CALCULATE_MAX_VALUE);
		_calculateMaxRate = JsonObject.GetIntegerForKey(jsonObj , DefsJsonKey.Skill.SkillAction.CALCULATE_MAX_RATE);
	}
	public override Dictionary<string, object> Serialize(){
		// These keys must stay equal to those in DeSerialize for a round trip; a collection
		// initializer calls Add, so a repeated key would throw.
		Dictionary<string, object> jsonObj = new Dictionary<string, object>()
		{
			{ DefsJsonKey.Skill.SkillAction.ACTION_TYPE , _actionType},
			{ DefsJsonKey.Skill.SkillAction.CALCULATE_TYPE , _calculateType},
			{ DefsJsonKey.Skill.SkillAction.DIRECTION , _direction},
			{ DefsJsonKey.Skill.SkillAction.DIRECTION_CHARA_ID , _directionCharaId},
			{ DefsJsonKey.Skill.SkillAction.ELEMENT , _element},
			{ DefsJsonKey.Skill.SkillAction.EFFECT_DURATION , _effectDuration},
			{ DefsJsonKey.Skill.SkillAction.CALCULATE_MIN_VALUE , _calculateMinValue},
			{ DefsJsonKey.Skill.SkillAction.CALCULATE_MIN_RATE , _calculateMinRate},
			{ DefsJsonKey.Skill.SkillAction.CALCULATE_MAX_VALUE , _calculateMaxValue},
			{ DefsJsonKey.Skill.SkillAction.CALCULATE_MAX_RATE , _calculateMaxRate},
		};
		return jsonObj;
	}
}
