/*
 * Holds one user card record, read from and written to a dictionary under the same
 * DefsJsonKey.UserCard keys. A Serialize result fed back into DeSerialize rebuilds the same field
 * values. _card_id links the record to CardMasterModel._card_id. The nested Parameter holds the
 * same min/max/trend triple as CardMasterModel.CardParameter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///ユーザカードのモデル保持用クラス
///</summary>
public class UserCardModel : Model
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public UserCardModel()
	{
	}

	/// <summary>
	/// パラメータの計算のためのパラメータ保持用クラス
	/// </summary>
	public class Parameter
	{
		/// <summary>
		/// Values are fixed at construction; the setters are private.
		/// </summary>
		public Parameter(int min, int max, float trend)
		{
			this.Min = min;
			this.Max = max;
			this.Trend = trend;
		}

        public int Min { get; private set; }
        public int Max { get; private set; }
        public float Trend { get; private set; }
	}

	public int _user_card_id{ get; private set; } //ユーザカードID(common.D_UserCard.user_card_id)
	public int _card_id{ get; private set; } //カードID(common.M_Card.card_id)
	public int _level{ get; private set; } //D_UserCard.level
	public int _exp{ get; private set; } //D_UserCard.exp
	public bool _user_flag { get; private set; } //使っているかどうか common.D_UserCard.use_flg
	public bool _new_flag { get; private set; } //NEWフラグは各画面にGameDataから寄ってくる (common.D_UserCard.new_flg)
	/// <summary>
	/// UserCardAditiveModel.isCardLimitBreack compares this count with the card master's
	/// _limitMaxCnt.
	/// </summary>
	public int _limitBreakCnt { get; private set; } // 限界突破回数(common.D_UserCard.limit_break_cnt)
	public int _skillLevel { get; private set; } // スキルレベル(common.D_UserCard.SKILL_LEVEL)
	public int _addHpCount { get; private set; } // HP強化回数(D_UserCard.ADD_HP_COUNT)
	public int _addAttackCount { get; private set; } // 攻撃力強化回数(D_UserCard.ADD_ATTACK_COUNT)
	public int _addDefenseCount { get; private set; } // 防御力強化回数(D_UserCard.ADD_DEFENSE_COUNT)
	public int _friendshipPt { get; private set; } // なつき度(D_UserCard.FRIEND_SHIP)

	public override void DeSerialize(Dictionary<string, System.Object> item)
	{
		// A null item leaves every field at its default: 0 for numbers and false for flags.
		if (null != item)
		{
			this._user_card_id = JsonObject.GetIntegerForKey (item, DefsJsonKey.UserCard.USER_CARD_ID);
			this._card_id = JsonObject.GetIntegerForKey (item, DefsJsonKey.UserCard.CARD_ID);
			this._level = JsonObject.GetIntegerForKey (item, DefsJsonKey.UserCard.LEVEL);
			this._exp = JsonObject.GetIntegerForKey (item, DefsJsonKey.UserCard.EXP);
			this._skillLevel = JsonObject.GetIntegerForKey (item, DefsJsonKey.UserCard.SKILL_LEVEL);
			// Both flags are read as booleans, and Serialize writes them back as bool values.
			this._user_flag = JsonObject.GetBooleanForKey (item, DefsJsonKey.UserCard.USE_FLG);
			this._new_flag = JsonObject.GetBooleanForKey (item, DefsJsonKey.UserCard.NEW_FLG);
			this._limitBreakCnt = JsonObject.GetIntegerForKey (item, DefsJsonKey.UserCard.LIMIT_BREAK_CNT);
			this._addHpCount = JsonObject.GetIntegerForKey (item, DefsJsonKey.UserCard.ADD_HP_COUNT);
			this._addAttackCount = JsonObject.GetIntegerForKey (item, DefsJsonKey.UserCard.ADD_ATTACK_COUNT);
			this._addDefenseCount = JsonObject.GetIntegerForKey (item, DefsJsonKey.UserCard.ADD_DEFENSE_COUNT);
			this._friendshipPt = JsonObject.GetIntegerForKey (item, DefsJsonKey.UserCard.FRIEND_SHIP);
		}
	}

	public override Dictionary<string, System.Object> Serialize()
	{
		// A new dictionary is built on each call, so callers may modify it freely. Add throws
		// ArgumentException if two key constants are equal, so the keys must stay distinct.
		var dic = new Dictionary<string, System.Object> ();
		dic.Add (DefsJsonKey.UserCard.USER_CARD_ID, this._user_card_id);
		dic.Add (DefsJsonKey.UserCard.CARD_ID, this._card_id);
		dic.Add (DefsJsonKey.UserCard.LEVEL, this._level);
		dic.Add (DefsJsonKey.UserCard.EXP, this._exp);
		dic.Add (DefsJsonKey.UserCard.SKILL_LEVEL, this._skillLevel);
		dic.Add (DefsJsonKey.UserCard.USE_FLG, this._user_flag);
		dic.Add (DefsJsonKey.UserCard.NEW_FLG, this._new_flag);
		dic.Add (DefsJsonKey.UserCard.LIMIT_BREAK_CNT, this._limitBreakCnt);
		dic.Add (DefsJsonKey.UserCard.ADD_HP_COUNT, this._addHpCount);
		dic.Add (DefsJsonKey.UserCard.ADD_ATTACK_COUNT, this._addAttackCount);
		dic.Add (DefsJsonKey.UserCard.ADD_DEFENSE_COUNT, this._addDefenseCount);
		dic.Add (DefsJsonKey.UserCard.FRIEND_SHIP, this._friendshipPt);
		// All twelve fields that DeSerialize reads are written here, under the same keys.
		return dic;
	}


}
