using System.Collections.Generic;

namespace Torrenia.Fc.Test.Card
{
	/// <summary>
	/// Player's owned-equipment record, read from the server json.
	/// </summary>
	public class UserEquipmentInformation
	{
		public int _UserEquipmentId { get; private set; }
		public int _EquipmentId { get; private set; }
		public int _SetUserCardId { get; private set; }
		/// <summary>The name and level of the card wearing it, as the server sends them.</summary>
		public string _SetUserCardNameLeve { get; private set; }
		public int _LimitBreakCount { get; private set; }
		public int _Level { get; private set; }
		public int _AddAttackCount { get; private set; }
		public int _AddDefenseCount { get; private set; }
		public int _AddSpeedCount { get; private set; }
		public int _AddTechniqueCount { get; private set; }
		public int _AddEvadeCount { get; private set; }
		/// <summary>In use while a card wears it.</summary>
		public bool _UseFlg { get { return 0 != _SetUserCardId; } }
		public bool _LockFlg { get; private set; }
		public bool _GetFlg { get; private set; }

		public void changeLockFlg(bool flg)
		{
			_LockFlg = flg;
		}

		public void setGetFlg(bool getFlg)
		{
			_GetFlg = getFlg;
		}

		public UserEquipmentInformation(Dictionary<string, object> jsonObj)
		{
			_UserEquipmentId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Equipment.USER_EQUIPMENT_ID);
			_EquipmentId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Equipment.EQUIPMENT_ID);
			_SetUserCardId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Equipment.SET_USER_CARD_ID);
			_SetUserCardNameLeve = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Equipment.EQUIPPED_CARD_NAME);
			_LimitBreakCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.LIMIT_BREAK_COUNT);
			_Level = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.LEVEL);
			_AddAttackCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.ADD_ATTACK_COUNT);
			_AddDefenseCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.ADD_DEFENSE_COUNT);
			_AddSpeedCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.ADD_SPEED_COUNT);
			_AddTechniqueCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.ADD_TECHNIQUE_COUNT);
			_AddEvadeCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.ADD_EVADE_COUNT);
			_LockFlg = 1 == JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.LOCK_FLG);
		}
	}
}
