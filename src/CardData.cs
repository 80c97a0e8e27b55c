/*
 * Builds one card's readable state from a server JSON dictionary by merging the player's card
 * values, an optional equipped item, and rows fetched from the cached card and equipment master
 * data. Values sit in four arrays (ints, strings, ids, flags), each indexed through an enumToInt
 * overload that turns an enum member into an array slot. The constructor's steps must keep their
 * order: sentinel defaults, player card, equipment, card master, max level, then
 * setCalculationStatus, because each later step reads slots filled earlier. Nothing outside the
 * constructor writes the arrays; the getters read slots by enum, and the two serialize methods
 * write a subset back under JSON keys.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security;
 
/// <summary>
/// The fields are array references, so copying the struct copies the references and both copies
/// read the same arrays. A default(CardData) has null arrays, so only instances built through the
/// constructor can be read.
/// </summary>
public struct CardData
{
    /// <summary>
    /// One slot per CardStatus member, indexed by the member's own number; -1 marks a value that
    /// neither the JSON nor the master data supplied.
    /// </summary>
    private int[]			_statusList;
    /// <summary>
    /// One slot per CardStatusStr member at the member's number minus 100; string.Empty marks an
    /// unset text.
    /// </summary>
    private string[]			_statusStrList;
    /// <summary>
    /// One slot per CardStatusId member at the member's number minus 2000; -1 marks an unset id.
    /// </summary>
    private int[]			_idList;
    /// <summary>
    /// One slot per CardFlg member at the member's number minus 1000; false is the unset state.
    /// </summary>
    private bool[]			_flgList;

	/// <summary>
	/// jsonObj must not be null, because the first ContainsKey call would throw. Every slot starts
	/// at its sentinel, so any value missing from both the JSON and the master rows reads back as
	/// -1, an empty string or false.
	/// </summary>
	public CardData(Dictionary<string, object> jsonObj)
    {
        // Filling with -1 rather than leaving the default 0 keeps a missing value apart from a
        // real zero.
        _statusList = new int[System.Enum.GetNames(typeof(CardStatus)).Length];
        for (int i = 0; System.Enum.GetNames(typeof(CardStatus)).Length > i; i++ )
        {
            _statusList[i] = -1;
        }

        _idList = new int[System.Enum.GetNames(typeof(CardStatusId)).Length];
        for (int i = 0; System.Enum.GetNames(typeof(CardStatusId)).Length > i; i++)
        {
            _idList[i] = -1;
        }

        _flgList = new bool[System.Enum.GetNames(typeof(CardFlg)).Length];
        for (int i = 0; System.Enum.GetNames(typeof(CardFlg)).Length > i; i++)
        {
            _flgList[i] = false;
        }

        _statusStrList = new string[System.Enum.GetNames(typeof(CardStatusStr)).Length];
        for (int i = 0; System.Enum.GetNames(typeof(CardStatusStr)).Length > i; i++)
        {
            _statusStrList[i] = string.Empty;
        }
 
        // If this key is absent, UserCardId and CardId stay -1. The card master lookup further
        // down is then made with id -1.
        if( jsonObj.ContainsKey(DefsJsonKey.Card.USER_CARD_LIST) == true )
        {
            Dictionary<string, object> userCardOrAnotherUserCardList = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.Card.USER_CARD_LIST);
            
            _idList[enumToInt(CardStatusId.UserCardId)] = JsonObject.GetIntegerForKey(userCardOrAnotherUserCardList, DefsJsonKey.Card.USER_CARD_ID);
            _idList[enumToInt(CardStatusId.CardId)] = JsonObject.GetIntegerForKey(userCardOrAnotherUserCardList, DefsJsonKey.Card.CARD_ID);
            _statusList[enumToInt(CardStatus.LimitBreakCount)] = JsonObject.GetIntegerForKey(userCardOrAnotherUserCardList, DefsJsonKey.Card.LIMIT_BREAK_COUNT);
            _statusList[enumToInt(CardStatus.Level)] = JsonObject.GetIntegerForKey(userCardOrAnotherUserCardList, DefsJsonKey.Card.LEVEL);
            _statusList[enumToInt(CardStatus.SkillLevel)] = JsonObject.GetIntegerForKey(userCardOrAnotherUserCardList, DefsJsonKey.Card.SKILL_LEVEL);
            // The five added-count values are read from the top-level jsonObj, not from the nested
            // card dictionary. Their keys must therefore sit beside the user card list key.
            _statusList[enumToInt(CardStatus.AddAttackCount)] = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.ADD_ATTACK_COUNT);
            _statusList[enumToInt(CardStatus.AddDefenseCount)] = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.ADD_DEFENSE_COUNT);
            _statusList[enumToInt(CardStatus.AddSpeedCount)] = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.ADD_SPEED_COUNT);
            _statusList[enumToInt(CardStatus.AddTechniqueCount)] = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.ADD_TECHNIQUE_COUNT);
            _statusList[enumToInt(CardStatus.AddEvadeCount)] = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.ADD_EVADE_COUNT);
            _statusList[enumToInt(CardStatus.FriendshipPoint)] = JsonObject.GetIntegerForKey(userCardOrAnotherUserCardList, DefsJsonKey.Card.FRIENDSHIP_POINT);

            // Flags arrive as integers, and only exactly 1 becomes true. For example, 0, 2 or -1
            // all become false.
            int useFlg = JsonObject.GetIntegerForKey(userCardOrAnotherUserCardList, DefsJsonKey.Card.USE_FLG);
            int lockFlg = JsonObject.GetIntegerForKey(userCardOrAnotherUserCardList, DefsJsonKey.Card.LOCK_FLG);
            int newFlg = JsonObject.GetIntegerForKey(userCardOrAnotherUserCardList, DefsJsonKey.Card.NEW_FLG);
            int setUserEquipmentId = JsonObject.GetIntegerForKey(userCardOrAnotherUserCardList, DefsJsonKey.UserCard.SET_USER_EQUIPMENT_ID);

            _flgList[enumToInt(CardFlg.UseFlg)] = useFlg == 1 ? true : false;
            _flgList[enumToInt(CardFlg.LockFlg)] = lockFlg == 1 ? true : false;
            _flgList[enumToInt(CardFlg.NewFlg)] = newFlg == 1 ? true : false;
        }

        // A non-null equipment dictionary is the only thing that sets EquippedFlg.
        // setCalculationStatus checks that flag to decide whether equipment totals are computed at
        // all.
        Dictionary<string, object> userEquipment = JsonObject.GetJsonDicForKey(jsonObj,DefsJsonKey.Equipment.USER_EQUIPMENT_LIST);
        if(userEquipment!=null)
        {
            _flgList[enumToInt(CardFlg.EquippedFlg)] = true;
            
            _idList[enumToInt(CardStatusId.EquipmentId)] = JsonObject.GetIntegerForKey(userEquipment, DefsJsonKey.Equipment.EQUIPMENT_ID);

            // The equipment's limit-break count, level and added counts are read from the
            // equipment dictionary with the same card and user-card key constants as the card
            // itself.
            _statusList[enumToInt(CardStatus.EquipmentLimitBreakCount)] = JsonObject.GetIntegerForKey(userEquipment, DefsJsonKey.Card.LIMIT_BREAK_COUNT);
            _statusList[enumToInt(CardStatus.EquipmentLevel)] = JsonObject.GetIntegerForKey(userEquipment, DefsJsonKey.Card.LEVEL);
            _statusList[enumToInt(CardStatus.EquipmentAddAttackCount)] = JsonObject.GetIntegerForKey(userEquipment, DefsJsonKey.UserCard.ADD_ATTACK_COUNT);
            _statusList[enumToInt(CardStatus.EquipmentAddSpeedCount)] = JsonObject.GetIntegerForKey(userEquipment, DefsJsonKey.UserCard.ADD_SPEED_COUNT);
            _statusList[enumToInt(CardStatus.EquipmentAddDefenseCount)] = JsonObject.GetIntegerForKey(userEquipment, DefsJsonKey.UserCard.ADD_DEFENSE_COUNT);
            _statusList[enumToInt(CardStatus.EquipmentAddTechniqueCount)] = JsonObject.GetIntegerForKey(userEquipment, DefsJsonKey.UserCard.ADD_TECHNIQUE_COUNT);
            _statusList[enumToInt(CardStatus.EquipmentAddEvadeCount)] = JsonObject.GetIntegerForKey(userEquipment, DefsJsonKey.UserCard.ADD_EVADE_COUNT);

            // The master row is looked up with the equipment id stored just above. Its fields are
            // then read with the card master key constants, so both master tables must use the
            // same field names.
            Dictionary<string, object> equipmentMaster = CacheMasterDataManager.getEquipmentMasterByPrimaryKey(_idList[enumToInt(CardStatusId.EquipmentId)]);

            _statusList[enumToInt(CardStatus.EquipmentElement)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.ELEMENT);
            _statusList[enumToInt(CardStatus.EquipmentRarity)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.RARITY);
            _statusList[enumToInt(CardStatus.EquipmentAttackTrend)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.ATTACK_TREND);
            _statusList[enumToInt(CardStatus.EquipmentAttackDefault)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.ATTACK_DEF);
            _statusList[enumToInt(CardStatus.EquipmentAttackMax)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.ATTACK_MAX);
            _statusList[enumToInt(CardStatus.EquipmentSpeedTrand)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.SPEED_TREND);
            _statusList[enumToInt(CardStatus.EquipmentSpeedDefault)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.SPEED_DEF);
            _statusList[enumToInt(CardStatus.EquipmentSpeedMax)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.SPEED_MAX);
            _statusList[enumToInt(CardStatus.EquipmentDefenseTrend)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.DEFENSE_TREND);
            _statusList[enumToInt(CardStatus.EquipmentDefenseDefault)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.DEFENSE_DEF);
            _statusList[enumToInt(CardStatus.EquipmentDefenseMax)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.DEFENSE_MAX);
            _statusList[enumToInt(CardStatus.EquipmentEvadeTrend)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.EVADE_TREND);
            _statusList[enumToInt(CardStatus.EquipmentEvadeDefault)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.EVADE_DEF);
            _statusList[enumToInt(CardStatus.EquipmentEvadeMax)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.EVADE_MAX);
            _statusList[enumToInt(CardStatus.EquipmentTechniqueTrend)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.TECHNIQUE_TREND);
            _statusList[enumToInt(CardStatus.EquipmentTechniqueDefault)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.TECHNIQUE_DEF);
            _statusList[enumToInt(CardStatus.EquipmentTechniqueMax)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.TECHNIQUE_MAX);
            _statusList[enumToInt(CardStatus.EquipmentCriticalPercent)] = JsonObject.GetIntegerForKey(equipmentMaster, DefsJsonKey.Card.CardMaster.CRITICAL_PERCENT);

            // The equipment's max level depends only on its rarity (filled a few lines above) and
            // the Defs.CARD_LIMITBREAK_MAX_COUNT constant. The stored equipment limit-break count
            // plays no part in it.
            _statusList[enumToInt(CardStatus.EquipmentMaxLevel)] = CardLevel.getCardMaxLevel(_statusList[enumToInt(CardStatus.EquipmentRarity)],Defs.CARD_LIMITBREAK_MAX_COUNT);
        }

        // CardId is -1 here when the JSON had no user card list.
        Dictionary<string, object> cardMaster = CacheMasterDataManager.getCardMasterByPrimaryKey( _idList[enumToInt(CardStatusId.CardId)] );
        // When no row comes back, the name, character and skill ids, element, rarity, cost, price
        // and all base stats keep their sentinels. The log call in the else branch is then the
        // only signal.
        if( cardMaster != null )
        {
            _statusStrList[enumToInt(CardStatusStr.Name)] = JsonObject.GetStringForKey( cardMaster, DefsJsonKey.Card.CardMaster.NAME );

            _idList[enumToInt(CardStatusId.CharacterId)] = JsonObject.GetIntegerForKey( cardMaster, DefsJsonKey.Card.CardMaster.CHARACTER_ID );
            _idList[enumToInt(CardStatusId.LeaderSkillId)] = JsonObject.GetIntegerForKey( cardMaster, DefsJsonKey.Card.CardMaster.LEADER_SKILL_ID );
            _idList[enumToInt(CardStatusId.CardSkillId)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.CARD_SKILL_ID);

            _statusList[enumToInt(CardStatus.Element)] = JsonObject.GetIntegerForKey( cardMaster, DefsJsonKey.Card.CardMaster.ELEMENT );
            _statusList[enumToInt(CardStatus.Rarity)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.RARITY);
            _statusList[enumToInt(CardStatus.Cost)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.COST);
            _statusList[enumToInt(CardStatus.Price)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.PRICE);
            _statusList[enumToInt(CardStatus.AttackTrend)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.ATTACK_TREND);
            _statusList[enumToInt(CardStatus.AttackDefault)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.ATTACK_DEF);
            _statusList[enumToInt(CardStatus.AttackMax)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.ATTACK_MAX);
            _statusList[enumToInt(CardStatus.DefenseTrend)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.DEFENSE_TREND);
            _statusList[enumToInt(CardStatus.DefenseDefault)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.DEFENSE_DEF);
            _statusList[enumToInt(CardStatus.DefenseMax)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.DEFENSE_MAX);
            _statusList[enumToInt(CardStatus.SpeedTrend)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.SPEED_TREND);
            _statusList[enumToInt(CardStatus.SpeedDefault)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.SPEED_DEF);
            _statusList[enumToInt(CardStatus.SpeedMax)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.SPEED_MAX);
            _statusList[enumToInt(CardStatus.TechniqueTrend)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.TECHNIQUE_TREND);
            _statusList[enumToInt(CardStatus.TechniqueDefault)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.TECHNIQUE_DEF);
            _statusList[enumToInt(CardStatus.TechniqueMax)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.TECHNIQUE_MAX);
            _statusList[enumToInt(CardStatus.EvadeTrend)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.EVADE_TREND);
            _statusList[enumToInt(CardStatus.EvadeDefault)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.EVADE_DEF);
            _statusList[enumToInt(CardStatus.EvadeMax)] = JsonObject.GetIntegerForKey(cardMaster, DefsJsonKey.Card.CardMaster.EVADE_MAX);
        }else{
            Lg.d("マスターデータがありません。");
        }

        // MaxLevel must be filled before setCalculationStatus reads it. Like the equipment case,
        // it uses rarity and the max limit-break constant, not LimitBreakCount. If no master row
        // was found, rarity is still -1 here.
        _statusList[enumToInt(CardStatus.MaxLevel)] = CardLevel.getCardMaxLevel(_statusList[enumToInt(CardStatus.Rarity)], Defs.CARD_LIMITBREAK_MAX_COUNT);

        // Runs last so the stat totals use the level, max level, master stats and added counts
        // already stored. Calling it earlier would compute from the -1 sentinels.
        setCalculationStatus();

        // 図鑑に登録したかどうか
        if (jsonObj.ContainsKey(DefsJsonKey.Card.CardBook.GET_CARD_LIST) == true)
        {
            // Starts false and turns true only on a match. An empty list, or one without this
            // CardId, leaves the card marked as not yet obtained.
            _flgList[enumToInt(CardFlg.GetFlg)] = false;
            List<int> getCardIdList = new List<int>();
            List<object> getCardList = new List<object>();
            // The direct cast needs the stored value to be a List<object>. Any other type throws
            // InvalidCastException.
            getCardList = (List<object>)jsonObj[DefsJsonKey.Card.CardBook.GET_CARD_LIST];

            foreach (object id in getCardList)
            {
                // 型不正に対応するため、型は統一しておく
                getCardIdList.Add(Convert.ToInt32(id));
            }

            // The loop does not stop at the first match, so duplicate ids in the list just set the
            // flag true again.
            foreach (int getCardId in getCardIdList)
            {
                if (_idList[enumToInt(CardStatusId.CardId)] == getCardId)
                {
                    _flgList[enumToInt(CardFlg.GetFlg)] = true;
                }
            }
        }
        else
        {
            // jsonにキー指定なしの場合は、取得済みにしておく
            _flgList[enumToInt(CardFlg.GetFlg)] = true;
        }

        // シークレットフラグ
        if (jsonObj.ContainsKey(DefsJsonKey.Card.SECRET_FLG) == true)
        {
            // As with the other flags, only a value of exactly 1 marks the card secret.
            int secretFlg = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.SECRET_FLG);
            _flgList[enumToInt(CardFlg.IsSecret)] = secretFlg == 1 ? true : false;
        }
        else
        {
            _flgList[enumToInt(CardFlg.IsSecret)] = false;
        }
    }

    /// <summary>
    /// Each getter reads the slot enumToInt gives. A value outside its enum maps to -1, and
    /// indexing with -1 throws IndexOutOfRangeException.
    /// </summary>
    public  int 	getStatus(CardStatus type)
    {
		return _statusList [enumToInt(type)];
	}
	
	public  string 	getStatusStr(CardStatusStr type)
    {
		return _statusStrList [enumToInt(type)];
	}

    public bool getFlg(CardFlg type)
    {
        return _flgList[enumToInt(type)];
	}

	public  int 	getId(CardStatusId type)
    {
		return _idList [enumToInt(type)];
	}

    /// <summary>
    /// Parsing sortType's own name back into CardStatusSortType returns the same member, so the
    /// following casts convert by number only. Each CardStatusSortType member therefore needs the
    /// same number as the CardStatusId or CardStatus member it stands for. For example, a sort
    /// member numbered 2001 reads id slot 2001 − 2000 = 1.
    /// </summary>
    public int getSortStatus(CardStatusSortType sortType)
    {
        // Only these two sort types read the id array; every other sort type is treated as a
        // CardStatus number.
        if (sortType == CardStatusSortType.CardId || sortType == CardStatusSortType.UserCardId)
        {
            CardStatusId statusId = (CardStatusId)(int)System.Enum.Parse(typeof(CardStatusSortType), sortType.ToString());
            return _idList[enumToInt(statusId)];
        }
        else
        {
            CardStatus status = (CardStatus)(int)System.Enum.Parse(typeof(CardStatusSortType), sortType.ToString());
            return _statusList[enumToInt(status)];
        }
    }

    /// <summary>
    /// Flags go back out as 1 or 0, the reverse of the constructor's test for 1. The output carries
    /// ids, level values, the attack and defense added counts, friendship points and three flags.
    /// It has no speed, technique or evade counts and no equipment data.
    /// </summary>
    public Dictionary<string, object> Serialize()
    {
        // A true flag writes 1 and a false flag writes 0. For example, a locked card serializes
        // LOCK_FLG as 1.
        int useFlg = _flgList[enumToInt(CardFlg.UseFlg)] ? 1 : 0;
        int lockFlg = _flgList[enumToInt(CardFlg.LockFlg)] ? 1 : 0;
        int newFlg = _flgList[enumToInt(CardFlg.NewFlg)] ? 1 : 0;

        return new Dictionary<string, object>
        {
            { DefsJsonKey.Card.USER_CARD_ID, _idList[enumToInt(CardStatusId.UserCardId)] },
            { DefsJsonKey.Card.CARD_ID, _idList[enumToInt(CardStatusId.CardId)] },
            { DefsJsonKey.Card.SKILL_LEVEL, _statusList[enumToInt(CardStatus.SkillLevel)] },
            { DefsJsonKey.Card.LIMIT_BREAK_COUNT, _statusList[enumToInt(CardStatus.LimitBreakCount)] },
            { DefsJsonKey.Card.LEVEL, _statusList[enumToInt(CardStatus.Level)] },
            { DefsJsonKey.Card.ADD_ATTACK_COUNT, _statusList[enumToInt(CardStatus.AddAttackCount)] },
            { DefsJsonKey.Card.ADD_DEFENSE_COUNT, _statusList[enumToInt(CardStatus.AddDefenseCount)] },
            { DefsJsonKey.Card.FRIENDSHIP_POINT, _statusList[enumToInt(CardStatus.FriendshipPoint)] },
            { DefsJsonKey.Card.USE_FLG, useFlg },
            { DefsJsonKey.Card.LOCK_FLG, lockFlg },
            { DefsJsonKey.Card.NEW_FLG, newFlg }
        };
    }

    /// <summary>
    /// Equipユーザー装備カードデータをシリアルライズして返す
    /// </summary>
    public Dictionary<string, object> EquipSerialize()
    {
        // Carries the same ids and level values as Serialize, plus the speed added count. It omits
        // the three flags.
        return new Dictionary<string, object>
        {
           { DefsJsonKey.Card.USER_CARD_ID, _idList[enumToInt(CardStatusId.UserCardId)] },
            { DefsJsonKey.Card.CARD_ID, _idList[enumToInt(CardStatusId.CardId)] },
            { DefsJsonKey.Card.SKILL_LEVEL, _statusList[enumToInt(CardStatus.SkillLevel)] },
            { DefsJsonKey.Card.LIMIT_BREAK_COUNT, _statusList[enumToInt(CardStatus.LimitBreakCount)] },
            { DefsJsonKey.Card.LEVEL, _statusList[enumToInt(CardStatus.Level)] },
            { DefsJsonKey.Card.ADD_ATTACK_COUNT, _statusList[enumToInt(CardStatus.AddAttackCount)] },
            { DefsJsonKey.Card.ADD_SPEED_COUNT, _statusList[enumToInt(CardStatus.AddSpeedCount)] },
            { DefsJsonKey.Card.ADD_DEFENSE_COUNT, _statusList[enumToInt(CardStatus.AddDefenseCount)] },
            { DefsJsonKey.Card.FRIENDSHIP_POINT, _statusList[enumToInt(CardStatus.FriendshipPoint)] },
        };
    }

    /// <summary>
    /// 計算用のステータスをセットする
    /// </summary>
    private void setCalculationStatus()
    {
        // MaxLevel and Level come from the constructor, so this must run after both are stored.
        // Each stat goes through two steps. First calculationParam derives a level-based value
        // from the master default, max and trend. Then CardMasterModel.calculationRisingParam
        // combines that value with a Defs rising constant and the card's added count.
        int maxLevel = _statusList[enumToInt(CardStatus.MaxLevel)];
        int level = _statusList[enumToInt(CardStatus.Level)];
        int attack = calculationParam(maxLevel, level, _statusList[enumToInt(CardStatus.AttackDefault)], _statusList[enumToInt(CardStatus.AttackMax)], _statusList[enumToInt(CardStatus.AttackTrend)]);
        int defense = calculationParam(maxLevel, level, _statusList[enumToInt(CardStatus.DefenseDefault)], _statusList[enumToInt(CardStatus.DefenseMax)], _statusList[enumToInt(CardStatus.DefenseTrend)]);
        int speed = calculationParam(maxLevel, level, _statusList[enumToInt(CardStatus.SpeedDefault)], _statusList[enumToInt(CardStatus.SpeedMax)], _statusList[enumToInt(CardStatus.SpeedTrend)]);
        int technique = calculationParam(maxLevel, level, _statusList[enumToInt(CardStatus.TechniqueDefault)], _statusList[enumToInt(CardStatus.TechniqueMax)], _statusList[enumToInt(CardStatus.TechniqueTrend)]);
        int evade = calculationParam(maxLevel, level, _statusList[enumToInt(CardStatus.EvadeDefault)], _statusList[enumToInt(CardStatus.EvadeMax)], _statusList[enumToInt(CardStatus.EvadeTrend)]);

        int attackCalculation = CardMasterModel.calculationRisingParam(attack, Defs.ADD_ATTACK_RISING_VALUE, _statusList[enumToInt(CardStatus.AddAttackCount)]);
        int speedCalculation = CardMasterModel.calculationRisingParam(speed, Defs.ADD_SPEED_RISING_VALUE, _statusList[enumToInt(CardStatus.AddSpeedCount)]);
        int defenseCalculation = CardMasterModel.calculationRisingParam(defense, Defs.ADD_DEFENSE_RISING_VALUE, _statusList[enumToInt(CardStatus.AddDefenseCount)]);
        int techniqueCalculation = CardMasterModel.calculationRisingParam(technique, Defs.ADD_TECHNIQUE_RISING_VALUE, _statusList[enumToInt(CardStatus.AddTechniqueCount)]);
        int evadeCalculation = CardMasterModel.calculationRisingParam(evade, Defs.ADD_EVADE_RISING_VALUE, _statusList[enumToInt(CardStatus.AddEvadeCount)]);

        // ステータスのアルファベット
        _statusStrList[enumToInt(CardStatusStr.TechniqueText)] = CardMasterModel.getParamAlphabet(techniqueCalculation);
        _statusStrList[enumToInt(CardStatusStr.EvadeText)] = CardMasterModel.getParamAlphabet(evadeCalculation); 

        _statusList[enumToInt(CardStatus.CalculationAttack)] = attackCalculation;
        // The defense total is stored in the CalculationDefault slot, so readers must fetch it
        // under that member.
        _statusList[enumToInt(CardStatus.CalculationDefault)] = defenseCalculation;
        _statusList[enumToInt(CardStatus.CalculationSpeed)] = speedCalculation;
        _statusList[enumToInt(CardStatus.CalculationTechnique)] = techniqueCalculation;
        _statusList[enumToInt(CardStatus.CalculationEvade)] = evadeCalculation;

        // Equipment totals are computed only when the constructor saw an equipment dictionary;
        // otherwise these slots keep -1. Equipment uses the same Defs rising constants as the
        // card's own stats.
        if (_flgList[enumToInt(CardFlg.EquippedFlg)] == true)
        {
            int equipMaxLevel = _statusList[enumToInt(CardStatus.EquipmentMaxLevel)];
            int equipLevel = _statusList[enumToInt(CardStatus.EquipmentLevel)];
            // The equipment's max level and level drive the same calculationParam interpolation as
            // the card's stats, using the equipment master default, max and trend values.
            int equipAttack = calculationParam(equipMaxLevel, equipLevel, _statusList[enumToInt(CardStatus.EquipmentAttackDefault)], _statusList[enumToInt(CardStatus.EquipmentAttackMax)], _statusList[enumToInt(CardStatus.EquipmentAttackTrend)]);
            int equipDefense = calculationParam(equipMaxLevel, equipLevel, _statusList[enumToInt(CardStatus.EquipmentDefenseDefault)], _statusList[enumToInt(CardStatus.EquipmentDefenseMax)], _statusList[enumToInt(CardStatus.EquipmentDefenseTrend)]);
            int equipSpeed = calculationParam(equipMaxLevel, equipLevel, _statusList[enumToInt(CardStatus.EquipmentSpeedDefault)], _statusList[enumToInt(CardStatus.EquipmentSpeedMax)], _statusList[enumToInt(CardStatus.EquipmentSpeedTrand)]);
            int equipTechnique = calculationParam(equipMaxLevel, equipLevel, _statusList[enumToInt(CardStatus.EquipmentTechniqueDefault)], _statusList[enumToInt(CardStatus.EquipmentTechniqueMax)], _statusList[enumToInt(CardStatus.EquipmentTechniqueTrend)]);
            int equipEvade = calculationParam(equipMaxLevel, equipLevel, _statusList[enumToInt(CardStatus.EquipmentEvadeDefault)], _statusList[enumToInt(CardStatus.EquipmentEvadeMax)], _statusList[enumToInt(CardStatus.EquipmentEvadeTrend)]);

            int equipAttackCalculation = CardMasterModel.calculationRisingParam(equipAttack, Defs.ADD_ATTACK_RISING_VALUE, _statusList[enumToInt(CardStatus.EquipmentAddAttackCount)]);
            int equipDefenceCalculation = CardMasterModel.calculationRisingParam(equipDefense, Defs.ADD_DEFENSE_RISING_VALUE, _statusList[enumToInt(CardStatus.EquipmentAddDefenseCount)]);
            int equipSpeedCalculation = CardMasterModel.calculationRisingParam(equipSpeed, Defs.ADD_SPEED_RISING_VALUE, _statusList[enumToInt(CardStatus.EquipmentAddSpeedCount)]);
            int equipTechniqueCalculation = CardMasterModel.calculationRisingParam(equipTechnique, Defs.ADD_TECHNIQUE_RISING_VALUE, _statusList[enumToInt(CardStatus.EquipmentAddTechniqueCount)]);
            int equipEvadeCalculation = CardMasterModel.calculationRisingParam(equipEvade, Defs.ADD_EVADE_RISING_VALUE, _statusList[enumToInt(CardStatus.EquipmentAddEvadeCount)]);

            _statusList[enumToInt(CardStatus.EquipmentCalculationAttack)] = equipAttackCalculation;
            // The equipment defense total goes into the EquipmentCalculationDefence slot.
            _statusList[enumToInt(CardStatus.EquipmentCalculationDefence)] = equipDefenceCalculation;
            _statusList[enumToInt(CardStatus.EquipmentCalculationSpeed)] = equipSpeedCalculation;
            _statusList[enumToInt(CardStatus.EquipmentCalculationTechnique)] = equipTechniqueCalculation;
            _statusList[enumToInt(CardStatus.EquipmentCalculationEvade)] = equipEvadeCalculation;
        }
    }

    /// <summary>
    /// Wraps the default and max values with the trend (converted by CardTrend.getTrend) into a
    /// CardParameter. CardMasterModel.calculateParameter then derives the value for level against
    /// maxLevel, with its last two arguments fixed at 0.
    /// </summary>
    private int calculationParam(int maxLevel, int level, int paramDefault, int paramMax, int paramTrend)
    {
        CardMasterModel.CardParameter param = new CardMasterModel.CardParameter(paramDefault, paramMax, CardTrend.getTrend(paramTrend));
        return CardMasterModel.calculateParameter(param, maxLevel, level, 0, 0);
    }

    private int calculationRisingParam(int value, int risingValue, int risingCount)
    {
        return value + (risingValue * risingCount);
    }

    /// <summary>
    /// CardStatus uses no offset, so its member numbers are the array indices directly. A number
    /// that is not a defined member, such as (CardStatus)9999, yields -1.
    /// </summary>
    private int enumToInt(CardStatus type)
    {
        int ret = (int)type;
        return (System.Enum.IsDefined(typeof(CardStatus), type) == false ? -1 : ret);
    }

    /// <summary>
    /// Subtracting 100 turns a CardStatusStr member numbered 101 into slot 1. The array length
    /// equals the member count, so the members must run consecutively from 100 for every index to
    /// fit.
    /// </summary>
    private int enumToInt(CardStatusStr type)
    {
        int ret = (int)type - 100;
        return (System.Enum.IsDefined(typeof(CardStatusStr), type) == false ? -1 : ret);
    }

    private int enumToInt(CardFlg type)
    {
        // Subtracting 1000 maps CardFlg members to slots, so a member numbered 1003 reads slot 3.
        // The members must run consecutively from 1000.
        int ret = (int)type - 1000;
        return (System.Enum.IsDefined(typeof(CardFlg), type) == false ? -1 : ret);
    }

    private int enumToInt(CardStatusId type)
    {
        // Subtracting 2000 maps CardStatusId members to slots, so a member numbered 2001 reads
        // slot 1. The members must run consecutively from 2000.
        int ret = (int)type - 2000;
        return (System.Enum.IsDefined(typeof(CardStatusId), type) == false ? -1 : ret);
    }
}
