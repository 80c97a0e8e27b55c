/*
 * Holds one equipment's details read from a response. DeSerialize takes the first object in the
 * detail list and fills the ids, level, exp, flags, limit-break count, the card the equipment is
 * set on, and five stat add counts. When the list is missing or empty nothing changes, so earlier
 * values remain. Setters are private, and SetEquipmentId is the only way to change a value from
 * outside; Serialize returns null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UserEquipmentDetailModel : Model
{
    public UserEquipmentDetailModel()
    {
    }

    public int _equipment_id { get; private set; }
    public int _user_equipment_id { get; private set; }
    public int _level { get; private set; }
    public int _exp { get; private set; }
    public bool _user_flg { get; private set; }
    public bool _lock_flg { get; private set; }
    public bool _new_flg { get; private set; }
    public int _limit_break_cnt { get; private set; }
    public int _set_user_card_id { get; private set; }
    public string _set_user_card_name_level { get; private set; }
    public int _addAttackCount { get; private set; }
    public int _addDefenseCount { get; private set; }
    public int _addSpeedCount { get; private set; }
    public int _addTechniqueCount { get; private set; }
    public int _addEvadeCount { get; private set; }

    public override void DeSerialize(Dictionary<string, object> getitem)
    {
        List<Dictionary<string, object>> detailList = JsonObject.GetListJsonDicForKey(getitem, DefsJsonKey.Equipment.DETAIL);
        Dictionary<string, object> equipmentDetailMainJson = null;

        // Only index 0 is read; any further entries are ignored.
        if (detailList != null && detailList.Count > 0)
        {
            equipmentDetailMainJson = detailList[0];
        }

        if (equipmentDetailMainJson == null)
        {
            // Returns with every property left as it was, which is 0, false or null on a fresh
            // instance.
            return;
        }

        // Stat counts, level, exp and flags use the UserCard key set; the ids and the equipped
        // card name use the Equipment key set.
        _addAttackCount = JsonObject.GetIntegerForKey(equipmentDetailMainJson, DefsJsonKey.UserCard.ADD_ATTACK_COUNT);
        _addDefenseCount = JsonObject.GetIntegerForKey(equipmentDetailMainJson, DefsJsonKey.UserCard.ADD_DEFENSE_COUNT);
        _addTechniqueCount = JsonObject.GetIntegerForKey(equipmentDetailMainJson, DefsJsonKey.UserCard.ADD_TECHNIQUE_COUNT);
        _addEvadeCount = JsonObject.GetIntegerForKey(equipmentDetailMainJson, DefsJsonKey.UserCard.ADD_EVADE_COUNT);
        _addSpeedCount = JsonObject.GetIntegerForKey(equipmentDetailMainJson, DefsJsonKey.UserCard.ADD_SPEED_COUNT);
        _equipment_id = JsonObject.GetIntegerForKey(equipmentDetailMainJson, DefsJsonKey.Equipment.EQUIPMENT_ID);
        _user_equipment_id = JsonObject.GetIntegerForKey(equipmentDetailMainJson, DefsJsonKey.Equipment.USER_EQUIPMENT_ID);
        _level = JsonObject.GetIntegerForKey(equipmentDetailMainJson, DefsJsonKey.UserCard.LEVEL);
        _exp = JsonObject.GetIntegerForKey(equipmentDetailMainJson, DefsJsonKey.UserCard.EXP);
        // _user_flg is read from the USE_FLG key.
        _user_flg = JsonObject.GetBooleanForKey(equipmentDetailMainJson, DefsJsonKey.UserCard.USE_FLG);
        _lock_flg = JsonObject.GetBooleanForKey(equipmentDetailMainJson, DefsJsonKey.UserCard.LOCK_FLG);
        _new_flg = JsonObject.GetBooleanForKey(equipmentDetailMainJson, DefsJsonKey.UserCard.NEW_FLG);
        _limit_break_cnt = JsonObject.GetIntegerForKey(equipmentDetailMainJson, DefsJsonKey.UserCard.LIMIT_BREAK_CNT);
        _set_user_card_id = JsonObject.GetIntegerForKey(equipmentDetailMainJson, DefsJsonKey.Equipment.SET_USER_CARD_ID);
        // _set_user_card_name_level is filled from the EQUIPPED_CARD_NAME key.
        _set_user_card_name_level = JsonObject.GetStringForKey(equipmentDetailMainJson, DefsJsonKey.Equipment.EQUIPPED_CARD_NAME);
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }

    /// <summary>
    /// Overwrites only the id. A later DeSerialize that finds a detail entry replaces it again.
    /// </summary>
    public void SetEquipmentId(int equipId)
    {
        _equipment_id = equipId;
    }
}
