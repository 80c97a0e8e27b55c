/*
 * Plain serializable records for battle state: CardData holds one card's stats, most as a base
 * value beside an apply_ value, plus damage, recovery and re-raise counters. LeaderSkillData and
 * UnitSkillData each own a table of ActionMaster entries keyed by int, and BattleDataList pairs
 * the two side names with a list of BattleData records. None of these types has methods, so every
 * rule for how the fields change lives in the code that fills them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using JsonFx.Json;

namespace DalsaVio
{
	[Serializable]
	public class CardData
	{
		//data
		public int _cardID;
		public int _charaID;
		public int _level;
		/// <summary>
		/// The only field with a non-zero starting value; every other int here starts at 0.
		/// </summary>
		public int _def_order = -1;
		public int _hp;
		public int _apply_hp;
		public int _max_hp;
		public int _attack;
		public int _apply_attack;
		public int _critical_attack;
		public int _defense;
		public int _apply_defense;
		public int _recovery;
		public int _apply_recovery;
		public int _critical_per;
		public int _apply_critical_per;
		public bool _isNotDamage;
		public int _notDamageCnt;

		public float _damageRecoveryPer;
		public int _damageRecoveryCnt;
		public float _givenDamageRecoveryPer;
		public int _givenDamageRecoveryCnt;
		public bool _isReRaise;
		public int _reRaiseCnt;
		public ElementType _element = ElementType.None;

		public int _damage;
		public int _givenDamage;

		public bool _isDead;

		// runtimeのみ
		public string _card_asset_url = string.Empty;
		public string _card_img_path = string.Empty;
		public bool _friend_flg;
	}

	[Serializable]
	public class BattleDataList
	{
		public string _player_name = string.Empty;
		public string _enemy_name = string.Empty;
		/// <summary>
		/// Created along with the object, so it is an empty list rather than null when no records
		/// are added.
		/// </summary>
		public List<BattleData> _battle_data = new List<BattleData>();
	}

	/// <summary>
	/// Declares no fields, so a serialized record of this type carries no data.
	/// </summary>
	[Serializable]
	public class BattleData
	{
	}

	[Serializable]
	public class LeaderSkillData
	{
		public bool _isPlayer;

		public int _id;
		public string _skill_name;
		/// <summary>
		/// Has no initializer, so it stays null until assigned; Unity's own serializer does not
		/// store Dictionary fields.
		/// </summary>
		public Dictionary<int, ActionMaster> _actionMaster;
	}

	[Serializable]
	public class UnitSkillData
	{
		public bool _isPlayer;

		public int _id;
		public string _skill_name;
		public int _unit_chara_id;
		public ElementType _unit_element;
		public int _skillProbability;
		public int _apply_skillProbability;
		public Dictionary<int, ActionMaster> _actionMaster;
		public Sprite _cardSprite;
		public Sprite _charaSprite;
	}

	// パッシブ・必殺共通
	[Serializable]
	public class ActionMaster
	{
		public bool _isActivate;

		public int _sort_num;
		public Direction _direction;
		public int _direction_chara_id;
		public ElementType _element;
		public ActionType _action_type;
		public CalculateType _calculate_type;
		public float _calculate_value;
		public ExecuteTimingType _execute_timing;
		public int _execute_cnt;
		public int _apply_execute_cnt;
		public ConditionType _condition_type;
		public ConditionDetailType _condition_detail;
		public int _condition_value;
	}
}
