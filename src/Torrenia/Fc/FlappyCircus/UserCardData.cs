/*
 * Wraps one server card record for the flappy mode. The constructor copies every Response field
 * into read-only properties, then BuildParam looks up the card master by CardId. From it,
 * BuildParam computes five base stats at the current Level, enhanced Rising values from the add
 * counts, and letter texts for technique and evade. BuildParamMultiplyRate, BuildParamAddEquipment
 * and ReBuildParam change only the five base stats afterward. Rising values and texts keep the
 * values BuildParam set, and a new BuildParam call overwrites every change.
 */
using UnityEngine;

using Torrenia.Fc.Master;


namespace Torrenia.Fc.FlappyCircus
{
    public class UserCardData
    {
        /// <summary>
        /// Chooses which base stat ReBuildParam overwrites. UserSkillActionData uses it to apply
        /// skill effects.
        /// </summary>
        public enum StatusType
        {
            Attack,
            Defense,
            Speed,
            Technique,
            Evade,
        };
		
        /// <summary>
        /// A plain shape with public fields matching the server's snake_case keys. The wrapper
        /// copies these fields once and does not keep a reference to the Response.
        /// </summary>
        public class Response
        {
            public int user_card_id;
            public int card_id;
            public int level;
            public int exp;
            
            public int card_skill_level;
            public bool use_flg;
            public bool new_flg;
            public bool lock_flg;
            public int add_at_cnt;
            
            public int add_df_cnt;
            public int add_sp_cnt;
            public int add_te_cnt;
            public int add_ev_cnt;
            public int limit_break_cnt;
            
            public int friendship_pt;
            public int set_user_equipment_id;
        };
        
        /// <summary>
        /// BuildParam must run after every assignment, because it reads CardId, Level and the five
        /// add counts set here.
        /// </summary>
        public UserCardData(Response response)
        {
            UserCardId	        = response.user_card_id;
            CardId 		        = response.card_id;
            Level		        = response.level;
            Exp			        = response.exp;
            CardSkillLevel      = response.card_skill_level;
            UseFlg              = response.use_flg;
            NewFlg              = response.new_flg;
            LockFlg             = response.lock_flg;
            AddAtCnt            = response.add_at_cnt;
            AddDfCnt            = response.add_df_cnt;
            AddSpCnt            = response.add_sp_cnt;
            AddTeCnt            = response.add_te_cnt;
            AddEvCnt            = response.add_ev_cnt;
            LimitBreakCnt       = response.limit_break_cnt;
            FriendshipPoint     = response.friendship_pt;
            SetUserEquipmentId  = response.set_user_equipment_id;
            
            BuildParam();
        }

        public int UserCardId               { get; private set; }
        public int CardId 		            { get; private set; }
        public int Level		            { get; private set; }
        public int Exp			            { get; private set; }
        public int CardSkillLevel           { get; private set; }
        public bool UseFlg                  { get; private set; }
        public bool NewFlg                  { get; private set; }
        public bool LockFlg                 { get; private set; }
        public int AddAtCnt                 { get; private set; }
        public int AddDfCnt                 { get; private set; }
        public int AddSpCnt                 { get; private set; }
        public int AddTeCnt                 { get; private set; }
        public int AddEvCnt                 { get; private set; }
        public int LimitBreakCnt            { get; private set; }
        public int FriendshipPoint          { get; private set; }
        public int SetUserEquipmentId       { get; private set; }

        public int Attack                   { get; private set; }
        public int Defense                  { get; private set; }
        public int Speed                    { get; private set; }
        public int Technique                { get; private set; }
        public int Evade                    { get; private set; }
        public int RisingAttack             { get; private set; }
        public int RisingSpeed              { get; private set; }
        public int RisingDefense            { get; private set; }
        public int RisingTechnique          { get; private set; }
        public int RisingEvade              { get; private set; }
        public string TechniqueText         { get; private set; }
        public string EvadeText             { get; private set; }

        /// <summary>
        /// The base stats must be computed before the Rising values, because each Rising call takes
        /// the just-assigned base stat as its input. Every base stat follows the same pattern: the
        /// master's default, max and trend values, plus the master's max level and this card's
        /// Level.
        /// </summary>
        public void BuildParam()
        {
            CardMasterData master = CardMaster.GetMasterByCardId(CardId);
            
            int max_level = master.LevelMax;
            
            // 攻撃力 .
            Attack = CalculationParam( max_level, Level, master.AttackDef, master.AttackMax, master.AttackTrend );

            // 守備力 .
            Defense = CalculationParam( max_level, Level, master.DefenseDef, master.DefenseMax, master.DefenseTrend );

            // 素早さ .
            Speed = CalculationParam( max_level, Level, master.SpeedDef, master.SpeedMax, master.SpeedTrend );

            // 技術力 .
            Technique = CalculationParam( max_level, Level, master.TechniqueDef, master.TechniqueMax, master.TechniqueTrend );

            // 回避力 .
            Evade = CalculationParam( max_level, Level, master.EvadeDef, master.EvadeMax, master.EvadeTrend );

            // (強化)攻撃力 .
            RisingAttack = CardMasterModel.calculationRisingParam(Attack, Defs.ADD_ATTACK_RISING_VALUE, AddAtCnt );

            // (強化)素早さ .
            RisingSpeed = CardMasterModel.calculationRisingParam( Speed, Defs.ADD_SPEED_RISING_VALUE, AddSpCnt );

            // (強化)守備力 .
            RisingDefense = CardMasterModel.calculationRisingParam( Defense, Defs.ADD_DEFENSE_RISING_VALUE, AddDfCnt );

            // (強化)技術力 .
            RisingTechnique = CardMasterModel.calculationRisingParam( Technique, Defs.ADD_TECHNIQUE_RISING_VALUE, AddTeCnt );

            // (強化)回避力 .
            RisingEvade = CardMasterModel.calculationRisingParam( Evade, Defs.ADD_EVADE_RISING_VALUE, AddEvCnt );
            
            // The letter texts come from the Rising values, not the base stats, so later changes
            // to the base stats do not change these texts.
            TechniqueText = CardMasterModel.getParamAlphabet(RisingTechnique);
            EvadeText = CardMasterModel.getParamAlphabet(RisingEvade);
        }
        
		/// <summary>
		/// Packs default, max and trend into a CardParameter, converting the numeric trend id
		/// through CardTrend.getTrend, then lets CardMasterModel compute the value for the given
		/// level. The last two arguments are always passed as 0.
		/// </summary>
		private int CalculationParam( int maxLevel, int level, int paramDefault, int paramMax, int paramTrend )
        {
            CardMasterModel.CardParameter param = new CardMasterModel.CardParameter( paramDefault, paramMax, CardTrend.getTrend( paramTrend ) );
            return CardMasterModel.calculateParameter( param, maxLevel, level, 0, 0 );
        }

        /// <summary>
        /// Scales all five base stats by the same rate, and the int cast truncates toward zero. For
        /// example, Attack 105 at rate 1.5 gives 157.5, which becomes 157, and Evade 3 at rate 0.5
        /// gives 1.5, which becomes 1. Rising values and texts are not touched.
        /// </summary>
        public void BuildParamMultiplyRate(float rate)
        {
            float attack = Attack * rate;
            float defense = Defense * rate;
            float speed = Speed * rate;
            float technique = Technique * rate;
            float evade = Evade * rate;
            Attack = (int)attack;
            Defense = (int)defense;
            Speed = (int)speed;
            Technique = (int)technique;
            Evade = (int)evade;
        }

        /// <summary>
        /// Adds the equipment's base stats, not its Rising values, to this card's base stats.
        /// Nothing records that a piece was added, so calling this twice with the same equipment
        /// adds its stats twice.
        /// </summary>
        public void BuildParamAddEquipment(UserEquipmentData equipment)
        {
            Attack += equipment.Attack;
            Defense += equipment.Defense;
            Speed += equipment.Speed;
            Technique += equipment.Technique;
            Evade += equipment.Evade;
        }

        /// <summary>
        /// Replaces exactly one base stat with the given value. A type outside the five cases
        /// leaves every stat unchanged.
        /// </summary>
        public void ReBuildParam(StatusType type, int value)
        {
            switch (type)
            {
                case StatusType.Attack:
                    Attack = value;
                    break;
                case StatusType.Defense:
                    Defense = value;
                    break;
                case StatusType.Evade:
                    Evade = value;
                    break;
                case StatusType.Speed:
                    Speed = value;
                    break;
                case StatusType.Technique:
                    Technique = value;
                    break;
            }
        }
    }
}
