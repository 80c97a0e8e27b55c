/*
 * Master data for one skill: id, name, maximum level, leader or unit type, and its actions, read
 * from and written to JSON dictionaries. The action models use the maximum level to scale values
 * and weights. isExecuteSkill lets callers check whether any action fires at a timing before
 * running the skill.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UserBattleSkillModel : Model
{
	public int _skillId;
	public SkillType _skillType;
	public string _skillName;
	public int _levelMax;
	public List<UserBattleSkillActionModel> _skillActionMasterList = new List<UserBattleSkillActionModel>();

	public enum SkillType
	{
		LEADER,
		UNIT,
	}

	public UserBattleSkillModel() {

	}
	
	public override void DeSerialize(Dictionary<string, object> jsonObj) {
		this._skillId 	= JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Skill.ID );
		this._skillName  = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Skill.NAME);
		this._levelMax	= JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Skill.LEVEL_MAX );

		string skillType = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Skill.TYPE);
		// The type string must match an enum name exactly; anything else leaves _skillType at its
		// prior value, which is LEADER on a fresh instance.
		if ( SkillType.LEADER.ToString() == skillType ) {
			this._skillType = SkillType.LEADER;
		} else if ( SkillType.UNIT.ToString() == skillType ) {
			this._skillType = SkillType.UNIT;
		}
		List<Dictionary<string, object> > modelList = JsonObject.GetListJsonDicForKey( jsonObj, DefsJsonKey.Skill.SkillAction.SKILL_ACTION_MASTER );
		
		foreach (Dictionary<string, object> modelJsonObj in modelList) {
			UserBattleSkillActionModel tmpModel = new UserBattleSkillActionModel();
			tmpModel.DeSerialize(modelJsonObj);
			_skillActionMasterList.Add( tmpModel );
		}
	}
	
	public override Dictionary<string , object> Serialize()
	{
		List<Dictionary<string, object> > modelList = new List<Dictionary<string, object> >();
		foreach (UserBattleSkillActionModel model in _skillActionMasterList) {
			modelList.Add( model.Serialize() );
		}
		
		Dictionary<string , object> jsonObj = new Dictionary<string , object>() {
			{ DefsJsonKey.Skill.ID, _skillId },
			{ DefsJsonKey.Skill.NAME, _skillName },
			{ DefsJsonKey.Skill.LEVEL_MAX, _levelMax },
			{ DefsJsonKey.Skill.SkillAction.SKILL_ACTION_MASTER, modelList },

		};
		return jsonObj;
	}

	/// <summary>
	/// True as soon as one action has the given timing; false for an empty action list.
	/// </summary>
	public bool isExecuteSkill(DefsSkill.ExecuteTimingType executeTiming) {
		bool result = false;
		foreach (UserBattleSkillActionModel model in _skillActionMasterList) {
			if (model._executeTiming != (int)executeTiming)
			{
				continue;
			}
			result = true;
			break;
		}
		return result;
	}
}
