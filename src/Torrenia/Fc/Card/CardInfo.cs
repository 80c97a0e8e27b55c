/*
 * Builds an index-addressed record for one card or equipment item by merging a user-owned JSON
 * entry with the cached master row for its id, then derives level caps and final stats. Values
 * live in four arrays, one per enum family, and each enumToInt overload turns an enum value into
 * an array index by subtracting that family's offset. The constructor fills user fields first,
 * then master fields, then MaxLevel and MaxLimitBreakLevel, and only then calls
 * setCalculationStatus, which needs all of those. Callers read through the typed getters and sort
 * helpers, and Serialize writes a subset back out.
 */
using System;
using System.Collections.Generic;

namespace Torrenia.Fc.Card
{
    /// <summary>
    /// As a struct holding references, copying it copies the references, so copies share the same
    /// arrays and dictionary. Only the two-argument constructor allocates them; in
    /// default(CardInfo) they are null and the array-backed getters throw NullReferenceException.
    /// </summary>
    public struct CardInfo
    {
        /// <summary>
        /// Integer slots, indexed directly by value (offset 0). Values must stay contiguous from 0,
        /// because the constructor sizes the array by the number of names and enumToInt uses the
        /// value itself as the index; a gap would push the highest value past the array end.
        /// </summary>
        public enum CardStatus
        {
            Level               = 0,
            MaxLevel            = 1,
            MaxLimitBreakLevel  = 2,
            Rarity              = 3,
            Cost                = 4,
            Element             = 5,
            Status              = 6,
            LimitBreakCount     = 7,
            LimitBreakMaxCount  = 8,
            FriendshipPoint     = 9,

            Price               = 10,

            /// <summary>
            /// Final stats, written only by setCalculationStatus and never read from JSON.
            /// </summary>
            CalculationAttack   = 11,
            CalculationDefense  = 12,
            CalculationSpeed    = 13,
            CalculationTechnique= 14,
            CalculationEvade    = 15,
            

            /// <summary>
            /// Per-stat counters read from the user JSON and passed, with the matching Defs rising
            /// value, to calculationRisingParam.
            /// </summary>
            AddAttackCount      = 16,
            AddSpeedCount       = 17,
            AddDefenseCount     = 18,
            AddTechniqueCount   = 19,
            AddEvadeCount       = 20,

            /// <summary>
            /// Master inputs per stat (Trend, Default, Max), passed to
            /// Calculation.calculateParameter in setCalculationStatus together with the current
            /// level and MaxLimitBreakLevel.
            /// </summary>
            AttackTrend         = 21,
            AttackDefault       = 22,
            AttackMax           = 23,
            DefenseTrend        = 24,
            DefenseDefault      = 25,
            DefenseMax          = 26,
            SpeedTrend          = 27,
            SpeedDefault        = 28,
            SpeedMax            = 29,
            TechniqueTrend      = 30,
            TechniqueDefault    = 31,
            TechniqueMax        = 32,
            EvadeTrend          = 33,
            EvadeDefault        = 34,
            EvadeMax            = 35,

            SkillLevel          = 36, // スキルLv
            Exp                 = 37, // 経験値
            MaterialExp         = 38, // 基礎経験値
            LevelUpType         = 39, // 経験値タイプ

        }
        /// <summary>
        /// String slots at index value minus 100, with the same contiguity rule from 100. Name and
        /// Description come from master data, TechniqueText and EvadeText from
        /// setCalculationStatus, and EquippedCardName from the user JSON.
        /// </summary>
        public enum CardStatusStr
        {
            Name                = 100,
            TechniqueText       = 101,
            EvadeText           = 102,

            Description         = 103,
            EquippedCardName    = 104,
        }
        /// <summary>
        /// Boolean slots at index value minus 1000. All six are set only in the constructor;
        /// Serialize writes back UseFlg, LockFlg and NewFlg.
        /// </summary>
        public enum CardFlg
        {
            UseFlg              = 1000,
            NewFlg              = 1001,
            LockFlg             = 1002,
            GetFlg              = 1003,
            IsSecret            = 1004,
            EquippedFlg         = 1005,
        }
        /// <summary>
        /// Id slots at index value minus 2000. The two Evolve names alias existing values, so they
        /// read the same slots as CardId and EquipmentId; they still count in Enum.GetNames, so the
        /// id array is two slots longer than the nine distinct values need.
        /// </summary>
        public enum CardStatusId
        {
            CardId              = 2000,
            UserCardId          = 2001,
            CharacterId         = 2002,
            LeaderSkillId       = 2003,
            CardSkillId         = 2004,
            EquipmentId         = 2005, 
            UserEquipmentId     = 2006,
            UseUserCardId       = 2007,
            UseUserEquipmentId  = 2008,
            EvolveCardMaster    = CardId,       // evo_card_master is keyed by card id
            EvolveEquipmentMaster = EquipmentId, // evo_equipment_master by equipment id
        }

        /// <summary>
        /// Sort keys reuse the numeric values of CardStatus or CardStatusId members, which lets
        /// getSortToInt cast a key straight back to the field it sorts on. A new key must equal a
        /// defined value of one of those two enums, or getSortToInt returns -1.
        /// </summary>
        public enum CardSortType
        {
            Attack          = (int)CardStatus.CalculationAttack,
            Defense         = (int)CardStatus.CalculationDefense,
            Speed           = (int)CardStatus.CalculationSpeed,
            Cost            = (int)CardStatus.Cost,
            Technique       = (int)CardStatus.CalculationTechnique,
            Evade           = (int)CardStatus.CalculationEvade,
            Rarity          = (int)CardStatus.Rarity,
            Level           = (int)CardStatus.Level,
            Element         = (int)CardStatus.Element,
            FriendshipPoint = (int)CardStatus.FriendshipPoint,
            UserCardId      = (int)CardStatusId.UserCardId,
            UserEquipmentId = (int)CardStatusId.UserEquipmentId,
        }

        /// <summary>
        /// Keys of the equipment restriction lists. The lists sit in a dictionary keyed by the enum
        /// itself, and the constructor only ever fills Element, Character and Card.
        /// </summary>
        public enum EquipmentLimitType
        {
            Element         = 3000,
            Character       = 3001,
            Card            = 3002,
            CardSkillId     = 3003,
        }

        /// <summary>
        /// Each offset must equal the first value of its enum, so that enumToInt turns that first
        /// value into index 0.
        /// </summary>
        private const int CardStatusStrOffset               = 100;
        private const int CardFlgOffset                     = 1000;
        private const int CardStatusIdOffset                = 2000;
        private const int EquipmentLimitTypeOffset          = 3000;

        /// <summary>
        /// Each array is sized to its enum's name count; unset ints are -1, unset strings empty and
        /// unset flags false.
        /// </summary>
        private int[]                   _statusList;
        private int[]                   _idList;
        private bool[]                  _flgList;
        private string[]                _statusStrList;
        /// <summary>
        /// Holds a restriction list only for equipment whose master row has a non-empty list under
        /// that key; a missing entry makes getLimitList return null.
        /// </summary>
        private Dictionary<EquipmentLimitType, List<int>> _availableList;
        /// <summary>
        /// Decides which of the two equipment links drives EquippedFlg, and is returned by
        /// getThumbnailType.
        /// </summary>
        private Fc.Thumbnail.ThumbnailType  _thumbnailType;
        
        /// <summary>
        /// jsonObj may be null; then every user-side field keeps its default and both master
        /// lookups run with id -1. When a card master row resolves, the equipment row is ignored,
        /// so an item is treated as equipment only when no card row exists for its card id.
        /// </summary>
        public CardInfo(Dictionary<string, object> jsonObj, Fc.Thumbnail.ThumbnailType thumbnailType)
        {
            // The -1 sentinel marks a status that was never supplied; getSortToStr shows negative
            // numbers as an empty string.
            _statusList         = new int[Enum.GetNames(typeof(CardStatus)).Length];
            for (int i = 0; Enum.GetNames(typeof(CardStatus)).Length > i; i++)
            {
                _statusList[i] = -1;
            }

            // Ids default to -1; with a null jsonObj this -1 is what the master lookups receive.
            _idList             = new int[Enum.GetNames(typeof(CardStatusId)).Length];
            for (int i = 0; Enum.GetNames(typeof(CardStatusId)).Length > i; i++)
            {
                _idList[i] = -1;
            }

            _flgList            = new bool[Enum.GetNames(typeof(CardFlg)).Length];
            for (int i = 0; Enum.GetNames(typeof(CardFlg)).Length > i; i++)
            {
                _flgList[i] = false;
            }

            _statusStrList      = new string[Enum.GetNames(typeof(CardStatusStr)).Length];
            for (int i = 0; Enum.GetNames(typeof(CardStatusStr)).Length > i; i++)
            {
                _statusStrList[i] = string.Empty;
            }            

            _availableList      = new Dictionary<EquipmentLimitType, List<int>>();
            _thumbnailType      = thumbnailType;

            // Every slot in this block is assigned from the JSON whether or not the key exists,
            // replacing the default with whatever GetIntegerForKey or GetStringForKey yields.
            if (null != jsonObj)
            {
                _idList[enumToInt(CardStatusId.UserCardId)]                 = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.USER_CARD_ID);
                _idList[enumToInt(CardStatusId.CardId)]                     = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.CARD_ID);
                _idList[enumToInt(CardStatusId.UserEquipmentId)]            = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Equipment.USER_EQUIPMENT_ID);
                _idList[enumToInt(CardStatusId.EquipmentId)]                = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Equipment.EQUIPMENT_ID);

                _statusList[enumToInt(CardStatus.LimitBreakCount)]          = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.LIMIT_BREAK_COUNT);
                _statusList[enumToInt(CardStatus.Level)]                    = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.LEVEL);
                _statusList[enumToInt(CardStatus.SkillLevel)]               = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.SKILL_LEVEL);
                _statusList[enumToInt(CardStatus.Exp)]                      = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.EXP);
                _statusList[enumToInt(CardStatus.AddAttackCount)]           = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.ADD_ATTACK_COUNT);
                _statusList[enumToInt(CardStatus.AddDefenseCount)]          = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.ADD_DEFENSE_COUNT);
                _statusList[enumToInt(CardStatus.AddSpeedCount)]            = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.ADD_SPEED_COUNT);
                _statusList[enumToInt(CardStatus.AddTechniqueCount)]        = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.ADD_TECHNIQUE_COUNT);
                _statusList[enumToInt(CardStatus.AddEvadeCount)]            = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.ADD_EVADE_COUNT);
                _statusList[enumToInt(CardStatus.FriendshipPoint)]          = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.FRIENDSHIP_POINT);
                _statusList[enumToInt(CardStatus.Status)]                   = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.STATUS);

                int useFlg                                                  = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.USE_FLG);
                int lockFlg                                                 = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.LOCK_FLG);
                int newFlg                                                  = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.NEW_FLG);

                // Only the integer 1 counts as true; 0, 2 or -1 all give false.
                _flgList[enumToInt(CardFlg.UseFlg)]                         = ((1 == useFlg)? true:false);
                _flgList[enumToInt(CardFlg.LockFlg)]                        = ((1 == lockFlg)? true:false);
                _flgList[enumToInt(CardFlg.NewFlg)]                         = ((1 == newFlg)? true:false);
                
                // Both links are stored in the id slots whatever the thumbnail type; only the one
                // matching _thumbnailType decides EquippedFlg below.
                int equippedId                                              = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserCard.SET_USER_EQUIPMENT_ID);
                int equippedCardId                                          = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Equipment.SET_USER_CARD_ID);
                _idList[enumToInt(CardStatusId.UseUserEquipmentId)]         = equippedId;
                _idList[enumToInt(CardStatusId.UseUserCardId)]              = equippedCardId;

                // Example: a Card thumbnail whose set user equipment id is 57 and set user card id
                // is 0 gets EquippedFlg true, while the same JSON read as an Equipment thumbnail
                // gets false. Any other thumbnail type is always false, and so is an id of 0 or
                // -1.
                if(Thumbnail.ThumbnailType.Card == _thumbnailType)
                {
                    _flgList[enumToInt(CardFlg.EquippedFlg)]                = ((0 < equippedId)? true:false);
                }
                else if(Thumbnail.ThumbnailType.Equipment == _thumbnailType)
                {
                    _flgList[enumToInt(CardFlg.EquippedFlg)]                = ((0 < equippedCardId)? true:false);
                }
				else
				{
					_flgList[enumToInt(CardFlg.EquippedFlg)]                = false;
				}

                _statusStrList[enumToInt(CardStatusStr.EquippedCardName)]   = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Equipment.EQUIPPED_CARD_NAME);

            }
            
            // Runs even when jsonObj is null, using the -1 ids. Both lookups happen before the
            // branch, but the equipment row is used only when no card row came back.
            Dictionary<string, object> cardMasterData                       = CacheMasterDataManager.getCardMasterByPrimaryKey(_idList[enumToInt(CardStatusId.CardId)]);
            Dictionary<string, object> equipmentMasterData                  = CacheMasterDataManager.getEquipmentMasterByPrimaryKey(_idList[enumToInt(CardStatusId.EquipmentId)]);
            if (null != cardMasterData)
            {
                _statusStrList[enumToInt(CardStatusStr.Name)]               = JsonObject.GetStringForKey(cardMasterData, DefsJsonKey.Card.CardMaster.NAME);
                
                _idList[enumToInt(CardStatusId.CharacterId)]                = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.CHARACTER_ID);
                _idList[enumToInt(CardStatusId.LeaderSkillId)]              = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.LEADER_SKILL_ID);
                _idList[enumToInt(CardStatusId.CardSkillId)]                = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.CARD_SKILL_ID);

                _statusList[enumToInt(CardStatus.Element)]                  = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.ELEMENT);
                _statusList[enumToInt(CardStatus.Rarity)]                   = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.RARITY);
                _statusList[enumToInt(CardStatus.LimitBreakMaxCount)]       = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.LIMIT_MAX_CNT);
                _statusList[enumToInt(CardStatus.Cost)]                     = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.COST);
                _statusList[enumToInt(CardStatus.Price)]                    = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.PRICE);
                _statusList[enumToInt(CardStatus.MaterialExp)]              = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.COMP_BASE_EXP);
                _statusList[enumToInt(CardStatus.LevelUpType)]              = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.LEVEL_UP_TYPE);
                //計算式に使うのはIntegerのみ、SortのすりかえとFormatを用途に合わせるためにAlphabetで表示するのは別で持つ
                _statusList[enumToInt(CardStatus.AttackTrend)]              = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.ATTACK_TREND);
                _statusList[enumToInt(CardStatus.AttackDefault)]            = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.ATTACK_DEF);
                _statusList[enumToInt(CardStatus.AttackMax)]                = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.ATTACK_MAX);
                _statusList[enumToInt(CardStatus.DefenseTrend)]             = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.DEFENSE_TREND);
                _statusList[enumToInt(CardStatus.DefenseDefault)]           = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.DEFENSE_DEF);
                _statusList[enumToInt(CardStatus.DefenseMax)]               = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.DEFENSE_MAX);
                _statusList[enumToInt(CardStatus.SpeedTrend)]               = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.SPEED_TREND);
                _statusList[enumToInt(CardStatus.SpeedDefault)]             = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.SPEED_DEF);
                _statusList[enumToInt(CardStatus.SpeedMax)]                 = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.SPEED_MAX);
                _statusList[enumToInt(CardStatus.TechniqueTrend)]           = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.TECHNIQUE_TREND);
                _statusList[enumToInt(CardStatus.TechniqueDefault)]         = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.TECHNIQUE_DEF);
                _statusList[enumToInt(CardStatus.TechniqueMax)]             = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.TECHNIQUE_MAX);
                _statusList[enumToInt(CardStatus.EvadeTrend)]               = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.EVADE_TREND);
                _statusList[enumToInt(CardStatus.EvadeDefault)]             = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.EVADE_DEF);
                _statusList[enumToInt(CardStatus.EvadeMax)]                 = JsonObject.GetIntegerForKey(cardMasterData, DefsJsonKey.Card.CardMaster.EVADE_MAX);
            }
            else if(null != equipmentMasterData)
            {
                // Equipment has no card id of its own, so its equipment id is copied into the
                // CardId slot; getId(CardId) and the card id in Serialize then hold the equipment
                // id.
                _idList[enumToInt(CardStatusId.CardId)]                     = _idList[enumToInt(CardStatusId.EquipmentId)];
                // Equipment rows are read with the card master key constants, so name, element,
                // rarity, cost and the stat curves share one layout; only Description and the
                // restriction lists use equipment keys. CharacterId, LeaderSkillId and CardSkillId
                // are not set here and stay -1.
                _statusStrList[enumToInt(CardStatusStr.Name)]               = JsonObject.GetStringForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.NAME);
                _statusStrList[enumToInt(CardStatusStr.Description)]        = JsonObject.GetStringForKey(equipmentMasterData, DefsJsonKey.Equipment.DESCRIPTION);
                _statusList[enumToInt(CardStatus.Element)]                  = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.ELEMENT);
                _statusList[enumToInt(CardStatus.Rarity)]                   = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.RARITY);
                _statusList[enumToInt(CardStatus.LimitBreakMaxCount)]       = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.LIMIT_MAX_CNT);
                _statusList[enumToInt(CardStatus.Cost)]                     = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.COST);
                _statusList[enumToInt(CardStatus.Price)]                = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.PRICE);
                _statusList[enumToInt(CardStatus.MaterialExp)]              = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.COMP_BASE_EXP);
                _statusList[enumToInt(CardStatus.LevelUpType)]              = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.LEVEL_UP_TYPE);
                _statusList[enumToInt(CardStatus.AttackTrend)]              = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.ATTACK_TREND);
                _statusList[enumToInt(CardStatus.AttackDefault)]            = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.ATTACK_DEF);
                _statusList[enumToInt(CardStatus.AttackMax)]                = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.ATTACK_MAX);
                _statusList[enumToInt(CardStatus.DefenseTrend)]             = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.DEFENSE_TREND);
                _statusList[enumToInt(CardStatus.DefenseDefault)]           = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.DEFENSE_DEF);
                _statusList[enumToInt(CardStatus.DefenseMax)]               = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.DEFENSE_MAX);
                _statusList[enumToInt(CardStatus.SpeedTrend)]               = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.SPEED_TREND);
                _statusList[enumToInt(CardStatus.SpeedDefault)]             = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.SPEED_DEF);
                _statusList[enumToInt(CardStatus.SpeedMax)]                 = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.SPEED_MAX);
                _statusList[enumToInt(CardStatus.TechniqueTrend)]           = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.TECHNIQUE_TREND);
                _statusList[enumToInt(CardStatus.TechniqueDefault)]         = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.TECHNIQUE_DEF);
                _statusList[enumToInt(CardStatus.TechniqueMax)]             = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.TECHNIQUE_MAX);
                _statusList[enumToInt(CardStatus.EvadeTrend)]               = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.EVADE_TREND);
                _statusList[enumToInt(CardStatus.EvadeDefault)]             = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.EVADE_DEF);
                _statusList[enumToInt(CardStatus.EvadeMax)]                 = JsonObject.GetIntegerForKey(equipmentMasterData, DefsJsonKey.Card.CardMaster.EVADE_MAX);
                
                // Each list is first read as strings to test for content: it is stored only if it
                // has at least one element and the first is not an empty string, and is then read
                // again as integers for storage. An empty list, or one whose first element is
                // empty, leaves no dictionary entry for that type.
                List<string> availableElementList = JsonObject.GetListStringJsonDicForKey(equipmentMasterData, DefsJsonKey.Equipment.AVAILABLE_TYPE);
                if (0 != availableElementList.Count && string.Empty != availableElementList[0])
                {
                    _availableList.Add(EquipmentLimitType.Element, JsonObject.GetListIntegerJsonDicForKey(equipmentMasterData, DefsJsonKey.Equipment.AVAILABLE_TYPE));
                }
                
                List<string> availableCharacterList = JsonObject.GetListStringJsonDicForKey(equipmentMasterData, DefsJsonKey.Equipment.AVAILABLE_CHARACTER);
                if (0 != availableCharacterList.Count && string.Empty != availableCharacterList[0])
                {
                    _availableList.Add(EquipmentLimitType.Character, JsonObject.GetListIntegerJsonDicForKey(equipmentMasterData, DefsJsonKey.Equipment.AVAILABLE_CHARACTER));
                }

                List<string> availableCardList = JsonObject.GetListStringJsonDicForKey(equipmentMasterData, DefsJsonKey.Equipment.AVAILABLE_CARD);
                if (0 != availableCardList.Count && string.Empty != availableCardList[0])
                {
                    _availableList.Add(EquipmentLimitType.Card, JsonObject.GetListIntegerJsonDicForKey(equipmentMasterData, DefsJsonKey.Equipment.AVAILABLE_CARD));
                }
            }
            else
            {
                // With neither master row, the name stays empty and the master-side numbers stay
                // -1, so rarity -1 reaches getCardMaxLevel and -1 curve inputs reach the stat
                // calculation below.
                Lg.d("マスターデータがありません。");
            }
            // Must run after the master block, since rarity comes from the master row. MaxLevel
            // uses the current limit-break count; MaxLimitBreakLevel is the same calculation with
            // Defs.CARD_LIMITBREAK_MAX_COUNT in place of that count.
            _statusList[enumToInt(CardStatus.MaxLevel)] = CardLevel.getCardMaxLevel(_statusList[enumToInt(CardStatus.Rarity)], _statusList[enumToInt(CardStatus.LimitBreakCount)]);
            _statusList[enumToInt(CardStatus.MaxLimitBreakLevel)] = CardLevel.getCardMaxLevel(_statusList[enumToInt(CardStatus.Rarity)], Defs.CARD_LIMITBREAK_MAX_COUNT);

            // Needs MaxLimitBreakLevel, Level, the add counts and all curve inputs to be in place,
            // so it has to stay after the two lines above.
            setCalculationStatus();
            
            // ユーザーが所持しているか
            if (null != jsonObj && jsonObj.ContainsKey(DefsJsonKey.Card.CardBook.GET_CARD_LIST))
            {
                // Set only when the key is present; otherwise GetFlg stays false.
                _flgList[enumToInt(CardFlg.GetFlg)] = (JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.CardBook.GET_CARD_LIST) == 1);
            }
            
            // ユーザーが所持しているか
            if (null != jsonObj && jsonObj.ContainsKey(DefsJsonKey.Thumbnail.ThumbnailBook.GET_EQUIPMENT_ID_LIST))
            {
                // Checked after the card list key, so if one JSON object carries both keys this
                // value wins.
                _flgList[enumToInt(CardFlg.GetFlg)] = (JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Thumbnail.ThumbnailBook.GET_EQUIPMENT_ID_LIST) == 1);
            }
            
            // シークレットカードか
            if (null != jsonObj && jsonObj.ContainsKey(DefsJsonKey.Card.SECRET_FLG))
            {
                // Only 1 marks the item secret; the else branch keeps the flag false when jsonObj
                // is null or lacks the key.
                int flg = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Card.SECRET_FLG);
                _flgList[enumToInt(CardFlg.IsSecret)] = (flg == 1);
            }
            else
            {
                _flgList[enumToInt(CardFlg.IsSecret)] = false;
            }
        }

        /// <summary>
        /// An undefined type makes enumToInt return -1, and indexing with -1 throws
        /// IndexOutOfRangeException; the same holds for the other array getters.
        /// </summary>
        public int getStatus(CardStatus type)
        {
            return _statusList[enumToInt(type)];
        }

        public string getStatusStr(CardStatusStr type)
        {
            // A null slot comes back as string.Empty, so callers get an empty string rather than
            // null.
            return _statusStrList[enumToInt(type)] ?? string.Empty;
        }

        public bool getFlg(CardFlg type)
        {
            return _flgList[enumToInt(type)];
        }

        public int getId(CardStatusId type)
        {
            return _idList[enumToInt(type)];
        }

        /// <summary>
        /// 初期化で受け取ったcardのタイプを取得します
        /// </summary>
        public Fc.Thumbnail.ThumbnailType getThumbnailType()
        {
            return _thumbnailType;
        }

        /// <summary>
        /// Returns null both when the type has no list and, as a second guard, when the value is
        /// not a defined EquipmentLimitType. The returned list is the stored instance, so changes
        /// to it affect this item.
        /// </summary>
        public List<int> getLimitList(EquipmentLimitType type)
        {
            if (false == _availableList.ContainsKey(type))
            {
                return null;
            }

            return (System.Enum.IsDefined(typeof(EquipmentLimitType), type)) ? _availableList[type] : null;
        }

        /// <summary>
        /// Turns a sort key into display text: empty for Element and the two id keys, a letter
        /// grade for Technique and Evade, a rarity label for Rarity, and the plain number
        /// otherwise.
        /// </summary>
        public string getSortToStr(CardSortType type)
        {
            // Computed for every key, even when the chosen case does not use it.
            int sortType = getSortToInt(type);

            switch (type)
            {
                case CardSortType.Element:
                {
                    return string.Empty;
                }

                // Technique and Evade sort by their calculated values but show the same letter
                // grade as TechniqueText and EvadeText, since both pass the same calculated value
                // to getParamAlphabet.
                case CardSortType.Evade:
                {
                    return Calculation.getParamAlphabet(sortType);
                }

                case CardSortType.Technique:
                {
                    return Calculation.getParamAlphabet(sortType);
                }

                case CardSortType.Rarity:
                {
                    return RarityInfo.getThumbnailSortRarityToStr(sortType);
                }

                case CardSortType.UserCardId:
                {
                    return string.Empty;
                }

                case CardSortType.UserEquipmentId:
                {
                    return string.Empty;
                }

                default:
                {
                    // Example: CalculationAttack 1250 gives "1250" and 0 gives "0", while an unset
                    // -1 gives an empty string, so missing values show blank rather than negative.
                    return (0 <= sortType)? sortType.ToString() : string.Empty;
                }
            }
        }

        /// <summary>
        /// Example: Defense equals 12, which is CalculationDefense, so getStatus is used;
        /// UserEquipmentId equals 2006, not a CardStatus value, so it falls to
        /// getId(CardStatusId.UserEquipmentId). An int cast to CardSortType that the enum does not
        /// define returns -1.
        /// </summary>
        public int getSortToInt(CardSortType type)
        {
            if (System.Enum.IsDefined(typeof(CardSortType), type))
            {
                // CardStatus is tested first; the two value ranges do not overlap, so the order
                // only matters if a value is ever defined in both.
                if (System.Enum.IsDefined(typeof(CardStatus), (int)type))
                {
                    return getStatus((CardStatus)type);
                }
                else if (System.Enum.IsDefined(typeof(CardStatusId), (int)type))
                {
                    return getId((CardStatusId)type);
                }
            }

            return -1;
        }

        /// <summary>
        /// Writes only the two ids, limit-break count, level, add counts, friendship point and the
        /// three writable flags; master-derived, calculated, equipment-link, secret and owned
        /// fields are left out. Flags go out as 1 or 0, matching the constructor's test for 1.
        /// </summary>
        public Dictionary<string, object> Serialize()
        {
            int useFlg  = _flgList[enumToInt(CardFlg.UseFlg)] ? 1 : 0;
            int lockFlg = _flgList[enumToInt(CardFlg.LockFlg)] ? 1 : 0;
            int newFlg  = _flgList[enumToInt(CardFlg.NewFlg)] ? 1 : 0;  

            Dictionary<string, object> dic = new Dictionary<string, object>
            {
                { DefsJsonKey.Card.USER_CARD_ID         , _idList[enumToInt(CardStatusId.UserCardId)]               },
                { DefsJsonKey.Card.CARD_ID              , _idList[enumToInt(CardStatusId.CardId)]                   },
                { DefsJsonKey.Card.LIMIT_BREAK_COUNT    , _statusList[enumToInt(CardStatus.LimitBreakCount)]        },
                { DefsJsonKey.Card.LEVEL                , _statusList[enumToInt(CardStatus.Level)]                  },
                { DefsJsonKey.Card.ADD_ATTACK_COUNT     , _statusList[enumToInt(CardStatus.AddAttackCount)]         },
                { DefsJsonKey.Card.ADD_DEFENSE_COUNT    , _statusList[enumToInt(CardStatus.AddDefenseCount)]        },
                { DefsJsonKey.UserCard.ADD_SPEED_COUNT      , _statusList[enumToInt(CardStatus.AddSpeedCount)]          },
                { DefsJsonKey.UserCard.ADD_TECHNIQUE_COUNT  , _statusList[enumToInt(CardStatus.AddTechniqueCount)]      },
                { DefsJsonKey.UserCard.ADD_EVADE_COUNT      , _statusList[enumToInt(CardStatus.AddEvadeCount)]          },
                { DefsJsonKey.Card.FRIENDSHIP_POINT     , _statusList[enumToInt(CardStatus.FriendshipPoint)]        },
                { DefsJsonKey.Card.USE_FLG              , useFlg                                                },
                { DefsJsonKey.Card.LOCK_FLG             , lockFlg                                               },
                { DefsJsonKey.Card.NEW_FLG              , newFlg                                                },
            };

            return dic;
        }

        /// <summary>
        /// Derives the five final stats in two steps: a level curve from the master inputs, then a
        /// bonus from the add counts. It reads only _statusList, so it must run after Level and
        /// MaxLimitBreakLevel are stored.
        /// </summary>
        private void setCalculationStatus()
        {
            // The curve is given MaxLimitBreakLevel rather than MaxLevel, so its result does not
            // depend on the current limit-break count.
            int maxLevelId      = _statusList[enumToInt(CardStatus.MaxLimitBreakLevel)]; 
            int currentLevel    = _statusList[enumToInt(CardStatus.Level)];

            int baseAttack      = Calculation.calculateParameter(maxLevelId, currentLevel, _statusList[enumToInt(CardStatus.AttackDefault)]      ,_statusList[enumToInt(CardStatus.AttackMax)],      _statusList[enumToInt(CardStatus.AttackTrend)]);
            int baseDefense     = Calculation.calculateParameter(maxLevelId, currentLevel, _statusList[enumToInt(CardStatus.DefenseDefault)]     ,_statusList[enumToInt(CardStatus.DefenseMax)],     _statusList[enumToInt(CardStatus.DefenseTrend)]);
            int baseSpeed       = Calculation.calculateParameter(maxLevelId, currentLevel, _statusList[enumToInt(CardStatus.SpeedDefault)]       ,_statusList[enumToInt(CardStatus.SpeedMax)],       _statusList[enumToInt(CardStatus.SpeedTrend)]);
            int baseTechnique   = Calculation.calculateParameter(maxLevelId, currentLevel, _statusList[enumToInt(CardStatus.TechniqueDefault)]   ,_statusList[enumToInt(CardStatus.TechniqueMax)],   _statusList[enumToInt(CardStatus.TechniqueTrend)]);
            int baseEvade       = Calculation.calculateParameter(maxLevelId, currentLevel, _statusList[enumToInt(CardStatus.EvadeDefault)]       ,_statusList[enumToInt(CardStatus.EvadeMax)],       _statusList[enumToInt(CardStatus.EvadeTrend)]);

            // Each stat is combined with its own Defs rising constant and add count in the order
            // base, constant, count; keep each constant paired with its own stat when editing.
            int attack          = Calculation.calculationRisingParam(baseAttack     , Defs.ADD_ATTACK_RISING_VALUE  , _statusList[enumToInt(CardStatus.AddAttackCount)]     );
            int speed           = Calculation.calculationRisingParam(baseSpeed      , Defs.ADD_SPEED_RISING_VALUE   , _statusList[enumToInt(CardStatus.AddSpeedCount)]      );
            int defense         = Calculation.calculationRisingParam(baseDefense    , Defs.ADD_DEFENSE_RISING_VALUE , _statusList[enumToInt(CardStatus.AddDefenseCount)]    );
            int technique       = Calculation.calculationRisingParam(baseTechnique  , Defs.ADD_TECHNIQUE_RISING_VALUE, _statusList[enumToInt(CardStatus.AddTechniqueCount)]  );
            int evade           = Calculation.calculationRisingParam(baseEvade      , Defs.ADD_EVADE_RISING_VALUE   , _statusList[enumToInt(CardStatus.AddEvadeCount)]      );
            
            // Letter grades are taken from the final values, after the add-count bonus.
            _statusStrList[enumToInt(CardStatusStr.TechniqueText)]  = Calculation.getParamAlphabet(technique);
            _statusStrList[enumToInt(CardStatusStr.EvadeText)]      = Calculation.getParamAlphabet(evade);

            _statusList[enumToInt(CardStatus.CalculationAttack)]    = attack;
            _statusList[enumToInt(CardStatus.CalculationDefense)]   = defense;
            _statusList[enumToInt(CardStatus.CalculationSpeed)]     = speed;
            _statusList[enumToInt(CardStatus.CalculationTechnique)] = technique;
            _statusList[enumToInt(CardStatus.CalculationEvade)]     = evade;            
        }

        /// <summary>
        /// CardStatus has offset 0, so the value itself is the index; an undefined value gives -1.
        /// </summary>
        private int enumToInt(CardStatus type)
        {
            int convert = (int)type;
            return (System.Enum.IsDefined(typeof(CardStatus), convert))? convert : -1;
        }

        /// <summary>
        /// Example: EquippedCardName is 104, and 104 minus 100 gives index 4. The offset is
        /// subtracted before the defined check, but an undefined value still returns -1.
        /// </summary>
        private int enumToInt(CardStatusStr type)
        {
            int convert = (int)type - CardStatusStrOffset;
            return (System.Enum.IsDefined(typeof(CardStatusStr), type))? convert : -1;
        }

        private int enumToInt(CardFlg type)
        {
            int convert = (int)type - CardFlgOffset;
            return (System.Enum.IsDefined(typeof(CardFlg), type))? convert : -1;
        }

        private int enumToInt(CardStatusId type)
        {
            int convert = (int)type - CardStatusIdOffset;
            return (System.Enum.IsDefined(typeof(CardStatusId), type))? convert : -1;
        }

        private int enumToInt(EquipmentLimitType type)
        {
            int convert = (int)type - EquipmentLimitTypeOffset;
            return (System.Enum.IsDefined(typeof(EquipmentLimitType), type))? convert : -1;
        }
    }
}
