/*
 * Builds the per-battle skill objects for the player, support and enemy sides from the battle play
 * data that BattleMasterMgr holds. init must run first to take the skill master dictionary.
 * setSkillData then walks each side's card list, handing cards to setLeaderSkill and setUnitSkill.
 * Those copy every master action of the skill into a fresh ActionMaster with its run state reset,
 * and attach card and character sprites from BattleAssetBundleMgr. All results go into objects and
 * lists the caller passes in, which are filled in place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DalsaVio {
    /// <summary>
    /// 起動後、常にシングルトン参照できて、かつ、いつでも破棄できる形にしておく
    /// </summary>
    public partial class BattleSkillMgr : SingletonMonoBehaviour<BattleSkillMgr> {
        /// <summary>
        /// Skill master keyed by skill ID. Every skill lookup below indexes it directly, so an ID
        /// missing from it throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, SkillMasterModel> _skillMaster;

        public BattleSkillMgr() {}

        /// <summary>
        /// スキルマスター初期化関数
        /// </summary>
        public void init() {
            _skillMaster = new Dictionary<int, SkillMasterModel>();
            // Shares the dictionary held by the battle play data. setLeaderSkill and setUnitSkill
            // index this field, so init has to be called before setSkillData.
            _skillMaster = BattleMasterMgr.Instance.getGetUserBattlePlayData()._skill_Master;
        }

        /// <summary>
        /// Fills the passed leader objects, support unit object and lists in place. The lists are
        /// appended to, not cleared, so calling twice with the same lists doubles their entries.
        /// </summary>
        public void setSkillData(
            LeaderSkillData playerLeaderData,
            List<UnitSkillData> playerUnitSkillDataList,
            LeaderSkillData supportLeaderData,
            UnitSkillData suportunitSkill,
            LeaderSkillData enemyLeaderData,
            List<UnitSkillData> enemyUnitSkillDataList
            ) {

            int card_id = 0;
            int skill_level = 0;

            UnitSkillData unitSkill;

            #region プレイヤー情報

            // Adds one UnitSkillData per card slot, even for empty slots, so index i of
            // playerUnitSkillDataList lines up with slot i of the player card list.
            for (int i = 0; i < BattleMasterMgr.Instance.getGetUserBattlePlayData()._player_User_Card_List.Count; i++) {
                unitSkill = new UnitSkillData();
                card_id = BattleMasterMgr.Instance.getGetUserBattlePlayData()._player_User_Card_List[i]._card_id;
                // A card ID of 0 marks an empty slot. That slot keeps a blank UnitSkillData with
                // no skill, sprites or leader setup.
                if (card_id != default(int)) {
                    skill_level = BattleMasterMgr.Instance.getGetUserBattlePlayData()._player_User_Card_List[i]._card_skill_level;
                    // リーダースキルのセットアップ
                    if (i == 0) {
                        // The leader skill comes only from slot 0. If slot 0 is empty,
                        // playerLeaderData is left untouched.
                        setLeaderSkill(card_id, playerLeaderData, true);
                    }
                    // ユニットスキルのセットアップ
                    setUnitSkill(card_id, skill_level, unitSkill, true);
                }
                // Added after the if, so empty slots still get an entry.
                playerUnitSkillDataList.Add(unitSkill);
            }

            #endregion

            #region サポート情報

            // Reads only element 0 of the support card list, so that list needs at least one
            // entry. The support side gets a unit skill marked as player-owned and no leader
            // skill.
            card_id = BattleMasterMgr.Instance.getGetUserBattlePlayData()._support_User_Card_List[0]._card_id;
            if (card_id != default(int)) {
                skill_level = BattleMasterMgr.Instance.getGetUserBattlePlayData()._support_User_Card_List[0]._card_skill_level;
                setUnitSkill(card_id, skill_level, suportunitSkill, true);
            }

            #endregion

            #region 対戦相手情報

            // Mirrors the player loop for the opponent. Each slot gets an entry, slot 0 supplies
            // the leader skill, and every object is flagged with isPlayer false.
            for (int i = 0; i < BattleMasterMgr.Instance.getGetUserBattlePlayData()._enemy_User_Card_List.Count; i++) {
                unitSkill = new UnitSkillData();
                card_id = BattleMasterMgr.Instance.getGetUserBattlePlayData()._enemy_User_Card_List[i]._card_id;
                if (card_id != default(int)) {
                    skill_level = BattleMasterMgr.Instance.getGetUserBattlePlayData()._enemy_User_Card_List[i]._card_skill_level;
                    // リーダースキルのセットアップ
                    if (i == 0) {
                        setLeaderSkill(card_id, enemyLeaderData, false);
                    }
                    // ユニットスキルのセットアップ
                    setUnitSkill(card_id, skill_level, unitSkill, false);
                }
                enemyUnitSkillDataList.Add(unitSkill);
            }

            #endregion
        }

        /// <summary>
        /// リーダースキルのセットアップを行う関数
        /// </summary>
        private void setLeaderSkill(
            int card_id,
            LeaderSkillData leaderskilldata,
            bool isPlayer) {

            leaderskilldata._isPlayer = isPlayer;
            // Passes true to getSkillID for the leader lookup, where setUnitSkill passes false. An
            // ID of 0 means the card has no such skill, and only _isPlayer and _id are then set.
            leaderskilldata._id = BattleMasterMgr.Instance.getGetUserBattlePlayData().getSkillID(card_id, true);
            if (leaderskilldata._id != default(int)) {
                leaderskilldata._skill_name = _skillMaster[leaderskilldata._id]._skill_name;
                // A new dictionary each call, so earlier actions on a reused leader object are
                // dropped.
                leaderskilldata._actionMaster = new Dictionary<int, ActionMaster>();
                ActionMaster actiondata;
                for (int i = 0; i < _skillMaster[leaderskilldata._id]._skill_action_master.Count; i++) {
                    actiondata = new ActionMaster();
                    // Each copied action starts inactive with an applied count of 0. The master
                    // entries are never modified, and battle progress lives only on these copies.
                    actiondata._isActivate = false;
                    actiondata._sort_num = _skillMaster[leaderskilldata._id]._skill_action_master[i]._sort_num;
                    // The numeric master fields are cast straight to the battle enums without
                    // range checks.
                    actiondata._direction = (Direction)_skillMaster[leaderskilldata._id]._skill_action_master[i]._direction;
                    actiondata._direction_chara_id = _skillMaster[leaderskilldata._id]._skill_action_master[i]._direction_chara_id;
                    actiondata._element = (ElementType)_skillMaster[leaderskilldata._id]._skill_action_master[i]._element;
                    actiondata._action_type = (ActionType)_skillMaster[leaderskilldata._id]._skill_action_master[i]._action_type;
                    actiondata._calculate_type = (CalculateType)_skillMaster[leaderskilldata._id]._skill_action_master[i]._calculate_type;
                    actiondata._calculate_value = _skillMaster[leaderskilldata._id]._skill_action_master[i]._calculate_value;
                    actiondata._execute_timing = (ExecuteTimingType)_skillMaster[leaderskilldata._id]._skill_action_master[i]._execute_timing;
                    actiondata._execute_cnt = _skillMaster[leaderskilldata._id]._skill_action_master[i]._execute_cnt;
                    actiondata._apply_execute_cnt = 0;
                    actiondata._condition_type = (ConditionType)_skillMaster[leaderskilldata._id]._skill_action_master[i]._condition_type;
                    actiondata._condition_detail = (ConditionDetailType)_skillMaster[leaderskilldata._id]._skill_action_master[i]._condition_detail;
                    actiondata._condition_value = _skillMaster[leaderskilldata._id]._skill_action_master[i]._condition_value;
                    // Keyed by _sort_num. Two master actions of one skill with the same sort
                    // number make Add throw ArgumentException.
                    leaderskilldata._actionMaster.Add(actiondata._sort_num, actiondata);
                }
            }
        }

        /// <summary>
        /// ユニットスキルのセットアップを行う関数
        /// </summary>
        private void setUnitSkill(
            int card_id,
            int skill_level,
            UnitSkillData unitskilldata,
            bool isPlayer) {

            unitskilldata._isPlayer = isPlayer;
            // Here false selects the unit skill lookup. With an ID of 0 the skill fields stay
            // unset, but the sprite lookup further down still runs for the card.
            unitskilldata._id = BattleMasterMgr.Instance.getGetUserBattlePlayData().getSkillID(card_id, false);
            if (unitskilldata._id != default(int)) {
                unitskilldata._skill_name = _skillMaster[unitskilldata._id]._skill_name;
                // Character and element come from the card master keyed by card_id, which must
                // contain the card.
                unitskilldata._unit_chara_id = BattleMasterMgr.Instance.getGetUserBattlePlayData()._card_Master[card_id]._character_id;
                unitskilldata._unit_element = (ElementType)BattleMasterMgr.Instance.getGetUserBattlePlayData()._card_Master[card_id]._element;
                // skill_level indexes SKILL_PROBABILITY_TABLE directly, so it must lie within the
                // table's bounds. For level 0, for example, the entry at index 0 is used.
                unitskilldata._skillProbability = BattleMasterMgr.SKILL_PROBABILITY_TABLE[skill_level];
                // The base probability is kept in _skillProbability, and _apply_skillProbability
                // starts equal to it as the value that can be changed during battle.
                unitskilldata._apply_skillProbability = unitskilldata._skillProbability;
                unitskilldata._actionMaster = new Dictionary<int, ActionMaster>();
                ActionMaster actiondata;
                for (int i = 0; i < _skillMaster[unitskilldata._id]._skill_action_master.Count; i++) {
                    actiondata = new ActionMaster();
                    actiondata._isActivate = false;
                    actiondata._sort_num = _skillMaster[unitskilldata._id]._skill_action_master[i]._sort_num;
                    actiondata._direction = (Direction)_skillMaster[unitskilldata._id]._skill_action_master[i]._direction;
                    actiondata._direction_chara_id = _skillMaster[unitskilldata._id]._skill_action_master[i]._direction_chara_id;
                    actiondata._element = (ElementType)_skillMaster[unitskilldata._id]._skill_action_master[i]._element;
                    actiondata._action_type = (ActionType)_skillMaster[unitskilldata._id]._skill_action_master[i]._action_type;
                    actiondata._calculate_type = (CalculateType)_skillMaster[unitskilldata._id]._skill_action_master[i]._calculate_type;
                    actiondata._calculate_value = _skillMaster[unitskilldata._id]._skill_action_master[i]._calculate_value;
                    actiondata._execute_timing = (ExecuteTimingType)_skillMaster[unitskilldata._id]._skill_action_master[i]._execute_timing;
                    actiondata._execute_cnt = _skillMaster[unitskilldata._id]._skill_action_master[i]._execute_cnt;
                    // Same reset as for leader actions, so each battle counts executions from
                    // zero.
                    actiondata._apply_execute_cnt = 0;
                    actiondata._condition_type = (ConditionType)_skillMaster[unitskilldata._id]._skill_action_master[i]._condition_type;
                    actiondata._condition_detail = (ConditionDetailType)_skillMaster[unitskilldata._id]._skill_action_master[i]._condition_detail;
                    actiondata._condition_value = _skillMaster[unitskilldata._id]._skill_action_master[i]._condition_value;
                    unitskilldata._actionMaster.Add(actiondata._sort_num, actiondata);
                }
            }

            // カード画像、キャラクター画像をセットする
            if (isPlayer) {
                // Only the card dictionary is checked. The character dictionary is indexed
                // directly, so it needs an entry for every card in the card dictionary. A card
                // with no entry leaves both sprites unset.
                if (BattleAssetBundleMgr.Instance._playerDeckCardDic.ContainsKey(card_id)) {
                    unitskilldata._cardSprite = BattleAssetBundleMgr.Instance._playerDeckCardDic[card_id];
                    unitskilldata._charaSprite = BattleAssetBundleMgr.Instance._playerDeckCharaDic[card_id];
                }
            }
            else {
                // Enemy cards use the enemy deck dictionaries under the same rule. This lookup
                // runs even when the card has no unit skill.
                if (BattleAssetBundleMgr.Instance._enemyDeckCardDic.ContainsKey(card_id)) {
                    unitskilldata._cardSprite = BattleAssetBundleMgr.Instance._enemyDeckCardDic[card_id];
                    unitskilldata._charaSprite = BattleAssetBundleMgr.Instance._enemyDeckCharaDic[card_id];
                }
            }
        }
    }
}
