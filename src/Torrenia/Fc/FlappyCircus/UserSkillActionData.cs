/*
 * Turns a skill response tree into read-only wrappers. The tree runs from the skill, to its action
 * masters, to each master's calculate entries. ExecuteUnitSkill then applies the leader buff and
 * debuff entries to a card's base stats. Each entry's ActionType picks the stat, and
 * CalculateValue applies the entry's CalculateMinValue according to its CalculateType. The card
 * passed in is changed in place and returned.
 */
using UniRx;

using UnityEngine;

using System.Linq;
using JsonFx.Json;

namespace Torrenia.Fc.FlappyCircus
{
	public class UserSkillActionData
	{
		public UserSkillActionData( Response response )
		{
			LevelMax = response.level_max;
			// Select followed by ToArray builds the wrapper array right away. Select throws
			// ArgumentNullException if skill_action_master is null, and the same holds for
			// calculate_list in UserSkillActionMaster.
			SkillActionMaster = response.skill_action_master.Select( x => new UserSkillActionMaster(x) ).ToArray();
			SkillId = response.skill_id;
			SkillName = response.skill_name;
			SkillType = response.skill_type;
		}
		
		/// <summary>
		/// Groups the calculate entries of one action with its execute count and timing values.
		/// ExecuteUnitSkill reads only CalculateList.
		/// </summary>
		public class UserSkillActionMaster
		{
			public UserSkillActionMaster( Response response )
			{
				CalculateList = response.calculate_list.Select( x => new CalculateList(x) ).ToArray();
				ExecuteCnt = response.execute_cnt;
				ExecuteTiming = response.execute_timing;
				LossEffectTiming = response.loss_effect_timing;
			}
			
			public CalculateList[] CalculateList { get; private set; }
			public int ExecuteCnt { get; private set; }
			public int ExecuteTiming { get; private set; }
			public int LossEffectTiming { get; private set; }

			public class Response
			{
				public Response(){}
				
				public CalculateList.Response[] calculate_list { get; private set; }
				public int execute_cnt { get; private set; }
				public int execute_timing { get; private set; }
				public int loss_effect_timing { get; private set; }
			}
		}
		/// <summary>
		/// One effect entry. ExecuteUnitSkill reads only ActionType, CalculateMinValue and
		/// CalculateType from it.
		/// </summary>
		public class CalculateList
		{
			public CalculateList( Response response )
			{
				ActionType = response.action_type;
				CalculateMaxRate = response.calculate_max_rate;
				CalculateMaxValue = response.calculate_max_value;
				CalculateMinRate = response.calculate_min_rate;
				CalculateMinValue = response.calculate_min_value;
				CalculateType = response.calculate_type;
				Direction = response.direction;
				DirectionCharaId = response.direction_chara_id;
				EffectDuration = response.effect_duration;
				Element = response.element;
			}
			
			public int ActionType { get; private set; }
			public int CalculateMaxRate { get; private set; }
			public float CalculateMaxValue { get; private set; }
			public int CalculateMinRate { get; private set; }
			public float CalculateMinValue { get; private set; }
			public int CalculateType { get; private set; }
			public int Direction { get; private set; }
			public int DirectionCharaId { get; private set; }
			public int EffectDuration { get; private set; }
			public int Element { get; private set; }

			public class Response
			{
				public Response(){}
				
				public int action_type { get; private set; }
				public int calculate_max_rate { get; private set; }
				public float calculate_max_value { get; private set; }
				public int calculate_min_rate { get; private set; }
				public float calculate_min_value { get; private set; }
				public int calculate_type { get; private set; }
				public int direction { get; private set; }
				public int direction_chara_id { get; private set; }
				public int effect_duration { get; private set; }
				public int element { get; private set; }
			}
		}
		
		/// <summary>
		/// The properties have private setters, so only code inside the class can assign them, or a
		/// serializer that writes private setters.
		/// </summary>
		public class Response
		{
			public Response(){}
			
			public int level_max { get; private set; }
			public UserSkillActionMaster.Response[] skill_action_master { get; private set; }
			public int skill_id { get; private set; }
			public string skill_name { get; private set; }
			public string skill_type { get; private set; }
		}
		
        public int LevelMax         { get; private set; }
        public UserSkillActionMaster[] SkillActionMaster  { get; private set; }
        public int SkillId          { get; private set; }
        public string SkillName     { get; private set; }
        public string SkillType     { get; private set; }

        /// <summary>
        /// result refers to the same object as data, so the caller's card changes too. Entries are
        /// applied in order across all actions, and each entry acts on the value the previous one
        /// left. For example, Attack 100 with a Multiplication entry of 1.2 and then an Add entry
        /// of 10 becomes 120 and then 130. Each buff case and its debuff case run the same code, so
        /// whether a stat goes up or down depends only on the calculate type and value. Action
        /// types outside these ten cases are skipped.
        /// </summary>
        public UserCardData ExecuteUnitSkill(UserCardData data)
        {
            UserCardData result = data;

            foreach (var action in SkillActionMaster)
            {
                foreach (var calculate in action.CalculateList)
                {
                    var typeContents = (DefsSkill.EffectContentsType)calculate.ActionType;
                    switch(typeContents)
                    {
                        case DefsSkill.EffectContentsType.LeaderAttackBuff:
                            result.ReBuildParam(UserCardData.StatusType.Attack, CalculateValue(result.Attack, calculate.CalculateMinValue, calculate.CalculateType));
                            break;
                        case DefsSkill.EffectContentsType.LeaderAttackDebuff:
                            result.ReBuildParam(UserCardData.StatusType.Attack, CalculateValue(result.Attack, calculate.CalculateMinValue, calculate.CalculateType));
                            break;
                        case DefsSkill.EffectContentsType.LeaderDefenseBuff:
                            result.ReBuildParam(UserCardData.StatusType.Defense, CalculateValue(result.Defense, calculate.CalculateMinValue, calculate.CalculateType));
                            break;
                        case DefsSkill.EffectContentsType.LeaderDefenseDebuff:
                            result.ReBuildParam(UserCardData.StatusType.Defense, CalculateValue(result.Defense, calculate.CalculateMinValue, calculate.CalculateType));
                            break;
                        case DefsSkill.EffectContentsType.LeaderEvadeBuff:
                            result.ReBuildParam(UserCardData.StatusType.Evade, CalculateValue(result.Evade, calculate.CalculateMinValue, calculate.CalculateType));
                            break;
                        case DefsSkill.EffectContentsType.LeaderEvadeDebuff:
                            result.ReBuildParam(UserCardData.StatusType.Evade, CalculateValue(result.Evade, calculate.CalculateMinValue, calculate.CalculateType));
                            break;
                        case DefsSkill.EffectContentsType.LeaderSpeedBuff:
                            result.ReBuildParam(UserCardData.StatusType.Speed, CalculateValue(result.Speed, calculate.CalculateMinValue, calculate.CalculateType));
                            break;
                        case DefsSkill.EffectContentsType.LeaderSpeedDebuff:
                            result.ReBuildParam(UserCardData.StatusType.Speed, CalculateValue(result.Speed, calculate.CalculateMinValue, calculate.CalculateType));
                            break;
                        case DefsSkill.EffectContentsType.LeaderTechniqueBuff:
                            result.ReBuildParam(UserCardData.StatusType.Technique, CalculateValue(result.Technique, calculate.CalculateMinValue, calculate.CalculateType));
                            break;
                        case DefsSkill.EffectContentsType.LeaderTechniqueDebuff:
                            result.ReBuildParam(UserCardData.StatusType.Technique, CalculateValue(result.Technique, calculate.CalculateMinValue, calculate.CalculateType));
                            break;
                    }
                }
            }

            return result;
        }
        
        /// <summary>
        /// For Multiplication, calMultiple becomes 1 + (calValue - 1), which is just calValue. For
        /// Add and Subtraction, calValue is truncated to an int first. Any other type returns the
        /// value unchanged. The product is truncated before the extra is added. For example, 100
        /// with Multiplication 1.25 gives 125, and 100 with Subtraction 7.9 gives 100 - 7 = 93.
        /// </summary>
        private int CalculateValue(int value, float calValue, int calType)
        {
            float calMultiple = 1f;
            int calValueExtra = 0;
            switch ((DefsSkill.CalculateType)calType)
            {
                case DefsSkill.CalculateType.Multiplication:
                    calMultiple += calValue - 1f;
                    break;
                case DefsSkill.CalculateType.Add:
                    calValueExtra += (int)calValue;
                    break;
                case DefsSkill.CalculateType.Subtraction:
                    calValueExtra -= (int)calValue;
                    break;
            }

            return (int)(value * calMultiple) + calValueExtra;
        }
	}
}
