/*
 * Holds one user-owned card's stored state and a separate per-card UI state object built from it.
 * UserCardInformation is filled once by either constructor, from a JSON dictionary or from a
 * UserCardData record, and afterwards exposes read-only properties; only the get, lock and use
 * flags can be changed, through setter methods. CardVariableData copies the lock and use flags
 * when it is constructed and adds selection and deletion flags plus the sort key that
 * CardSort.getSortToInt overwrites. Because the flags are copied as values, a later changeLockFlg
 * or changeUseFlg call does not update an existing CardVariableData.
 */
using UnityEngine;
using System.Collections.Generic;
using Torrenia.Fc;

namespace Torrenia.Fc.Test.Card
{
	/// <summary>
	/// Mutable per-card state for selection screens; the constructor reads info's flags directly,
	/// so a null info throws a NullReferenceException.
	/// </summary>
	public class CardVariableData
	{
		public bool _keyLockFlg;
		public bool _selectFlg;
		public bool _isUseFlg;
		public bool _isDelFlg;
		public bool _canSelect;
		/// <summary>
		/// Stays UserCardId until CardSort.getSortToInt records another key.
		/// </summary>
		public CardSort.CardSortType _sort = CardSort.CardSortType.UserCardId;
		
		public CardVariableData(UserCardInformation info)
		{
			this._keyLockFlg = info._LockFlg;
			this._isUseFlg = info._UseFlg;
			// Selection and deletion always start cleared and every new instance starts
			// selectable; only the lock and use flags come from the card.
			this._selectFlg = false;
			this._isDelFlg = false;
			this._canSelect = true;
		}
	}

	public class UserCardInformation {

		private int _userCardId;
		public int _UserCardId { get { return _userCardId; } }

		private int _cardId;
		public int _CardId { get { return _cardId; } }

		private int _limitBreakCount;
		public int _LimitBreakCount { get { return _limitBreakCount; } }

		private int _level;
		public int _Level { get { return _level; } }

		private int _skillLevel;
		public int _SkillLevel { get { return _skillLevel; } }

		private int _exp;
		public int _Exp { get { return _exp; } }

		//ステータス追加回数
		private int _addAttackCount;
		public int _AddAttackCount { get { return _addAttackCount; } }

		private int _addDefenseCount;
		public int _AddDefenseCount { get { return _addDefenseCount; } }

		private int _addSpeedCount;
		public int _AddSpeedCount { get { return _addSpeedCount; } }

		private int _addTechniqueCount;
		public int _AddTechniqueCount { get { return _addTechniqueCount; } }

		private int _addEvadeCount;
		public int _AddEvadeCount { get { return _addEvadeCount; } }

		private int _friendshipPoint;
		public int _FriendshipPoint { get { return _friendshipPoint; } }

		private int _status;
		/// <summary>
		/// Read from JSON by the dictionary constructor; the UserCardData constructor always sets
		/// it to 0.
		/// </summary>
		public int _Status { get { return _status; } }

		private bool _useFlg;
		public bool _UseFlg { get { return _useFlg; } }

		private bool _lockFlg;
		public bool _LockFlg { get { return _lockFlg; } }

		private bool _newFlg;
		public bool _NewFlg { get { return _newFlg; } }

		/// <summary>
		/// Neither constructor sets this flag, so it stays false until setGetFlg is called.
		/// </summary>
		private bool _getFlg;
		public bool _GetFlg { get { return _getFlg; } }

		private bool _secretFlg;
		public bool _SecretFlg { get { return _secretFlg; } }

	    private int _setUserEquipmentId;
		public int _SetUserEquipmentId { get { return _setUserEquipmentId; } }

		public void setGetFlg(bool getFlg){
			_getFlg = getFlg;
		}
		/// <summary>
		/// ロックフラグの変更用
		/// </summary>
		/// <param name="flg">If set to <c>true</c> flg.</param>
		public void changeLockFlg(bool flg){
			// Updates only this object; any CardVariableData built earlier keeps its own copy in
			// _keyLockFlg.
			_lockFlg = flg;
		}
		
		public void changeUseFlg(bool flg){
			_useFlg = flg;
		}
		//##############################################################################
		// コンストラクタ
		//##############################################################################
		public UserCardInformation(Dictionary<string, object> jsonObj)
		{
			// With a null dictionary every field keeps its default of 0 or false, giving a card
			// whose ids are 0 instead of an exception.
			if(null != jsonObj)
			{
				// EXP, the add counts, STATUS and SET_USER_EQUIPMENT_ID are read with
				// DefsJsonKey.UserCard keys, and the other values with DefsJsonKey.Card keys.
				_userCardId = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.Card.USER_CARD_ID );
				_cardId = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.Card.CARD_ID );
				_limitBreakCount = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.Card.LIMIT_BREAK_COUNT );
				_level = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.Card.LEVEL );
				_skillLevel = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.Card.SKILL_LEVEL );
				_exp = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.UserCard.EXP );
				_addAttackCount = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.UserCard.ADD_ATTACK_COUNT );
				_addDefenseCount = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.UserCard.ADD_DEFENSE_COUNT );
				_addSpeedCount = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.UserCard.ADD_SPEED_COUNT );
				_addTechniqueCount = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.UserCard.ADD_TECHNIQUE_COUNT ); 
				_addEvadeCount = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.UserCard.ADD_EVADE_COUNT );
				_friendshipPoint = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.Card.FRIENDSHIP_POINT );
				_status = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.UserCard.STATUS );
				// A flag is true only when the stored integer is exactly 1, so 0, 2 or -1 all give
				// false.
				_useFlg = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.Card.USE_FLG ) == 1 ? true : false;
				_lockFlg = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.Card.LOCK_FLG ) == 1 ? true : false;
				_newFlg = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.Card.NEW_FLG ) == 1 ? true : false;
				_setUserEquipmentId = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.UserCard.SET_USER_EQUIPMENT_ID );
				// The secret flag may be absent from the payload, so it is read only when its key
				// exists and is false otherwise.
				if(jsonObj.ContainsKey(DefsJsonKey.Card.SECRET_FLG))
				{
					_secretFlg = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.Card.SECRET_FLG ) == 1 ? true : false;
				}else{
					_secretFlg = false;
				}
			}
		}

		/// <summary>
		/// Builds the same state from a UserCardData record; status is fixed at 0 and the secret
		/// flag at false rather than read from data, and a null data throws on the first access.
		/// </summary>
		public UserCardInformation(Torrenia.Fc.FlappyCircus.UserCardData data){
			_userCardId = data.UserCardId;
            _cardId = data.CardId;
            _limitBreakCount = data.LimitBreakCnt;
            _level = data.Level;
            _skillLevel = data.CardSkillLevel;
            _exp = data.Exp;
            _addAttackCount = data.AddAtCnt;
            _addDefenseCount = data.AddDfCnt;
            _addSpeedCount = data.AddSpCnt;
            _addTechniqueCount = data.AddTeCnt;
            _addEvadeCount = data.Evade;
            _friendshipPoint = data.FriendshipPoint;
            _status = 0;
            _useFlg = data.UseFlg;
            _lockFlg = data.LockFlg;
            _newFlg = data.NewFlg;
            _setUserEquipmentId = data.SetUserEquipmentId;
            _secretFlg = false;
        }
	}
}
