/*
 * Wraps one server equipment record. It follows the same steps as the card wrapper, but the stats
 * are looked up in the equipment master by EquipmentId. The constructor copies the Response
 * fields, then BuildParam computes five base stats at the current Level, Rising values from the
 * add counts, and letter texts for technique and evade. It also records the card the equipment is
 * set on, by id and by a ready-made name and level string. No method here changes the stats after
 * construction. UserCardData.BuildParamAddEquipment reads the base stats.
 */
using UnityEngine;

using Torrenia.Fc.Master;


namespace Torrenia.Fc.FlappyCircus
{
    public class UserEquipmentData
    {
        /// <summary>
        /// A plain field shape for the server data, copied once by the constructor.
        /// </summary>
        public class Response
        {
            public int user_equipment_id;
            public int equipment_id;
            public int level;
            public int exp;
            public bool new_flg;
            public bool lock_flg;
            public int add_at_cnt;
            public int add_df_cnt;
            public int add_sp_cnt;
            public int add_te_cnt;
            public int add_ev_cnt;
            public int limit_break_cnt;
            public int set_user_card_id;
            public string set_user_card_name_level;
        };
        
        /// <summary>
        /// BuildParam runs last, because it needs EquipmentId, Level and the add counts assigned
        /// above.
        /// </summary>
        public UserEquipmentData(Response response)
        {
            UserEquipmentId         = response.user_equipment_id;
            EquipmentId  	        = response.equipment_id;
            Level		            = response.level;
            Exp			            = response.exp;
            NewFlg                  = response.new_flg;
            LockFlg                 = response.lock_flg;
            AddAtCnt                = response.add_at_cnt;
            AddDfCnt                = response.add_df_cnt;
            AddSpCnt                = response.add_sp_cnt;
            AddTeCnt                = response.add_te_cnt;
            AddEvCnt                = response.add_ev_cnt;
            LimitBreakCnt           = response.limit_break_cnt;
            SetUserCardId           = response.set_user_card_id;
            SetUserCardNameLevel    = response.set_user_card_name_level;
            
            BuildParam();
        }

        public int UserEquipmentId          { get; private set; }
        public int EquipmentId  	        { get; private set; }
        public int Level		            { get; private set; }
        public int Exp			            { get; private set; }
        public bool NewFlg                  { get; private set; }
        public bool LockFlg                 { get; private set; }
        public int AddAtCnt                 { get; private set; }
        public int AddDfCnt                 { get; private set; }
        public int AddSpCnt                 { get; private set; }
        public int AddTeCnt                 { get; private set; }
        public int AddEvCnt                 { get; private set; }
        public int LimitBreakCnt            { get; private set; }
        public int SetUserCardId            { get; private set; }
        public string SetUserCardNameLevel  { get; private set; }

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
        /// Equipment stats use the same CardMasterModel formulas and the same Defs rising constants
        /// as cards. Only the master source differs. The base stats are computed first, because
        /// each Rising call reads the matching base stat.
        /// </summary>
        public void BuildParam()
        {
            EquipmentMasterData master = EquipmentMaster.GetMasterByEquipmentId(EquipmentId);
            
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
            
            // These texts come from the Rising values, as they do for cards.
            TechniqueText = CardMasterModel.getParamAlphabet(RisingTechnique);
            EvadeText = CardMasterModel.getParamAlphabet(RisingEvade);
        }
        
		/// <summary>
		/// This is the same computation as in UserCardData: the trend id goes through
		/// CardTrend.getTrend, and 0 is passed for the last two arguments.
		/// </summary>
		private int CalculationParam( int maxLevel, int level, int paramDefault, int paramMax, int paramTrend )
        {
            CardMasterModel.CardParameter param = new CardMasterModel.CardParameter( paramDefault, paramMax, CardTrend.getTrend( paramTrend ) );
            return CardMasterModel.calculateParameter( param, maxLevel, level, 0, 0 );
        }
    }
}
