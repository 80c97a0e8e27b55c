/*
 * Builds the data for one thumbnail, a user card and optionally its equipment, from a JSON
 * dictionary. It merges user values, master data and derived stats into four fixed-size arrays
 * that are indexed by enum values. The constructor fills defaults and reads the secret flag, then
 * calls setUserCardData, setCardMasterData and setCalculationStatus in that order. Each of those
 * steps reads what the one before it wrote: the ids select master rows, and the master values and
 * rarity feed the stat formulas. Last, it sets the ownership flag from an optional list of card
 * ids. After that the data is read only through the public getters, which turn enum values into
 * indices with the enumToInt overloads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/**
 * サムネイルデータの共通クラス
 */
public struct ThumbnailData
{

  //ステータスとレアリティの数だけ確保する
  private int[] _statusList;
  /// <summary>
  /// Text forms of derived stats, indexed by ThumbnailTextType minus 3000; any entry that is not
  /// written stays string.Empty.
  /// </summary>
  private string[] _statusTextList;
  /// <summary>
  /// Card, user card, equipment and character ids, indexed by ThumbnailId minus 2000; -1 marks an
  /// id that was never read.
  /// </summary>
  private int[] _idList;
  /// <summary>
  /// Flags indexed by ThumbnailFlg minus 1000. ThumbnailData is a struct holding array references,
  /// so copying a value shares these arrays instead of duplicating them.
  /// </summary>
  private bool[] _flgList;

  /// <summary>
  /// Only this constructor allocates the arrays. A default(ThumbnailData) leaves them null, so
  /// every getter throws NullReferenceException on such a value.
  /// </summary>
  public ThumbnailData (Dictionary<string, object> jsonObj)
  {
    //初期化する

    _statusList = new int[ System.Enum.GetNames( typeof(ThumbnailStatus) ).Length ];
    // Each array is sized by its enum's member count, so each enum's values minus their offset
    // must run from 0 to count-1; a gap would push an index past the end. Statuses start at -1,
    // which marks a value that no later step wrote.
    for (int i=0; i<System.Enum.GetNames( typeof(ThumbnailStatus) ).Length; i++) {
      _statusList [i] = -1;
    }

    _idList = new int[ System.Enum.GetNames( typeof(ThumbnailId) ).Length ];
    for (int i=0; i<System.Enum.GetNames( typeof(ThumbnailId) ).Length; i++) {
      _idList [i] = -1;
    }

    // Flags default to false. IsSecret and GetFlg are rewritten below on every path, so their
    // defaults never survive.
    _flgList = new bool[ System.Enum.GetNames( typeof(ThumbnailFlg) ).Length ];
    for (int i=0; i<System.Enum.GetNames( typeof(ThumbnailFlg) ).Length; i++) {
      _flgList [i] = false;
    }

    _statusTextList = new string[ System.Enum.GetNames( typeof(ThumbnailTextType) ).Length ];
    for (int i=0; i<System.Enum.GetNames( typeof(ThumbnailTextType) ).Length; i++) {
      _statusTextList [i] = string.Empty;
    }
      
    //シークレットモードフラグを取得する
    if (jsonObj.ContainsKey (DefsJsonKey.Thumbnail.SECRET_FLG)) {
      int isSecret = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.Thumbnail.SECRET_FLG);
      // Only an integer 1 counts as secret; 0, 2 or any other value leaves the flag false.
      _flgList [enumToInt (ThumbnailFlg.IsSecret)] = isSecret == 1 ? true : false;

    } else {
      _flgList [enumToInt (ThumbnailFlg.IsSecret)] = false;
    }
      

    // Must run before setCardMasterData, which looks up master rows by the CardId and EquipmentId
    // written here and tests the EquippedFlg set here.
    setUserCardData (jsonObj);

    // Must run before setCalculationStatus, which reads Rarity and the Default, Max and Trend
    // statuses that this call copies from the master rows.
    setCardMasterData ();
    //計算で使用するステータスを先に計算しておく
    setCalculationStatus ();

    //図鑑の際に所持しているかどうかのフラグを追加
    if (jsonObj.ContainsKey (DefsJsonKey.Thumbnail.ThumbnailBook.GET_CARD_LIST)) {
      
      // When the list is present, the card counts as owned only if its CardId appears in it; an
      // empty list leaves GetFlg false.
      _flgList [enumToInt (ThumbnailFlg.GetFlg)] = false;

      List<int> idList = new List<int> ();
      List<object> checkIdList = new List<object> ();

      // The value must be a List<object>, or the cast throws InvalidCastException. Each element
      // then goes through Convert.ToInt32, so any integer-convertible element is accepted.
      checkIdList = (List<object>)jsonObj [DefsJsonKey.Thumbnail.ThumbnailBook.GET_CARD_LIST];
      foreach (object objIndex in checkIdList) {
        idList.Add (System.Convert.ToInt32 (objIndex));
      }

      // Duplicate ids are harmless, because a match only ever sets the flag to true and nothing
      // sets it back. If no card id was read, CardId is still -1 and matches only a -1 in the
      // list.
      foreach (int id in idList) {

        //参照idを使用してデータを書き換えてあげないとダメ
        if (_idList [enumToInt (ThumbnailId.CardId)] == id) {
          _flgList [enumToInt (ThumbnailFlg.GetFlg)] = true;
        }
      }
    }else
    {
      // Without GET_CARD_LIST, every card is treated as owned.
      _flgList [enumToInt (ThumbnailFlg.GetFlg)] = true;
    }

  }


  /**
   * JSONObjから読み込んで変数に格納する。
   */
  void setUserCardData (Dictionary<string, object> jsonObj)
  {
    // With a null jsonObj this method reads nothing, and every id and status it would set keeps
    // its -1 default.
    if (jsonObj != null) {
      Dictionary<string, object> userCardList = new Dictionary<string, object> ();
      Dictionary<string, object> userEquipmentList = new Dictionary<string, object> ();

      // The two sub-dictionaries are null-checked separately below, so card values can be filled
      // while equipment values are skipped, or the other way round.
      userCardList = JsonObject.GetJsonDicForKey (jsonObj, DefsJsonKey.Thumbnail.USER_CARD_LIST);
      userEquipmentList = JsonObject.GetJsonDicForKey (jsonObj, DefsJsonKey.Equipment.USER_EQUIPMENT_LIST);

      // Card ids and counts are stored exactly as GetIntegerForKey returns them. The add counts
      // read here feed the rising step in setCalculationStatus.
      if (userCardList != null) {
        //IDを取得
        _idList [enumToInt (ThumbnailId.UserCardId)] = JsonObject.GetIntegerForKey (userCardList, DefsJsonKey.Thumbnail.USER_CARD_ID);
        _idList [enumToInt (ThumbnailId.CardId)] = JsonObject.GetIntegerForKey (userCardList, DefsJsonKey.Thumbnail.CARD_ID);

        //ステータス
        _statusList [enumToInt (ThumbnailStatus.LimitBreakCount)] = JsonObject.GetIntegerForKey (userCardList, DefsJsonKey.Thumbnail.LIMIT_BREAK_COUNT);
        _statusList [enumToInt (ThumbnailStatus.Level)] = JsonObject.GetIntegerForKey (userCardList, DefsJsonKey.Thumbnail.LEVEL);
        _statusList [enumToInt (ThumbnailStatus.AddAttackCount)] = JsonObject.GetIntegerForKey (userCardList, DefsJsonKey.Thumbnail.ADD_ATTACK_COUNT);
        _statusList [enumToInt (ThumbnailStatus.AddSpeedCount)] = JsonObject.GetIntegerForKey (userCardList, DefsJsonKey.Thumbnail.ADD_SPEED_COUNT);
        _statusList [enumToInt (ThumbnailStatus.AddDefenseCount)] = JsonObject.GetIntegerForKey (userCardList, DefsJsonKey.Thumbnail.ADD_DEFENSE_COUNT);
        _statusList [enumToInt (ThumbnailStatus.AddHpCount)] = JsonObject.GetIntegerForKey (userCardList, DefsJsonKey.Thumbnail.ADD_HP_COUNT);
        _statusList [enumToInt (ThumbnailStatus.FriendshipPoint)] = JsonObject.GetIntegerForKey (userCardList, DefsJsonKey.Thumbnail.FRIENDSHIP_POINT);

        //FLGを取得
        int useFlg = JsonObject.GetIntegerForKey (userCardList, DefsJsonKey.Thumbnail.USE_FLG);
        int lockFlg = JsonObject.GetIntegerForKey (userCardList, DefsJsonKey.Thumbnail.LOCK_FLG);
        int newFlg = JsonObject.GetIntegerForKey (userCardList, DefsJsonKey.Thumbnail.NEW_FLG);

        // Only an exact 1 sets UseFlg, LockFlg or NewFlg. EquippedFlg is then set from
        // SET_USER_EQUIPMENT_ID being above 0, and the equipment block below can set it to true
        // again.
        _flgList [enumToInt (ThumbnailFlg.UseFlg)] = useFlg == 1 ? true : false;
        _flgList [enumToInt (ThumbnailFlg.LockFlg)] = lockFlg == 1 ? true : false;
        _flgList [enumToInt (ThumbnailFlg.NewFlg)] = newFlg == 1 ? true : false;

        //装備フラグを取得
        int setUserEquipmentId = JsonObject.GetIntegerForKey (userCardList, DefsJsonKey.UserCard.SET_USER_EQUIPMENT_ID);

        //装備情報が存在する場合は
        _flgList [enumToInt (ThumbnailFlg.EquippedFlg)] =  setUserEquipmentId > 0 ? true : false;
      }

      // EquipmentId is written only here, so it is above zero only when userEquipmentList was
      // found; the block after relies on that to read from userEquipmentList. Equipment data alone
      // marks the thumbnail as equipped, even when the card's SET_USER_EQUIPMENT_ID is 0.
      if (userEquipmentList != null) {
        //IDを取得
        _idList [enumToInt (ThumbnailId.UserEquipmentId)] = JsonObject.GetIntegerForKey (userEquipmentList, DefsJsonKey.Equipment.USER_EQUIPMENT_ID);
        _idList [enumToInt (ThumbnailId.EquipmentId)] = JsonObject.GetIntegerForKey (userEquipmentList, DefsJsonKey.Equipment.EQUIPMENT_ID);
      }


      //IDが存在する際のみ処理が走るようにする。
      if (_idList [enumToInt (ThumbnailId.EquipmentId)] > 0) {
        //装備フラグを立てる
        _flgList [enumToInt (ThumbnailFlg.EquippedFlg)] = true;
        // Equipment values use the same JSON keys as the card but go into their own Equipment
        // slots, so they sit beside the card values in _statusList.
        _statusList [enumToInt (ThumbnailStatus.EquipmentLimitBreakCount)] = JsonObject.GetIntegerForKey (userEquipmentList, DefsJsonKey.Thumbnail.LIMIT_BREAK_COUNT);
        _statusList [enumToInt (ThumbnailStatus.EquipmentLevel)] = JsonObject.GetIntegerForKey (userEquipmentList, DefsJsonKey.Thumbnail.LEVEL);
        _statusList [enumToInt (ThumbnailStatus.EquipmentAddAttackCount)] = JsonObject.GetIntegerForKey (userEquipmentList, DefsJsonKey.Thumbnail.ADD_ATTACK_COUNT);
        _statusList [enumToInt (ThumbnailStatus.EquipmentAddSpeedCount)] = JsonObject.GetIntegerForKey (userEquipmentList, DefsJsonKey.Thumbnail.ADD_SPEED_COUNT);
        _statusList [enumToInt (ThumbnailStatus.EquipmentAddDefenseCount)] = JsonObject.GetIntegerForKey (userEquipmentList, DefsJsonKey.Thumbnail.ADD_DEFENSE_COUNT);
        //FLGを取得
        int useFlg = JsonObject.GetIntegerForKey (userEquipmentList, DefsJsonKey.Thumbnail.USE_FLG);
        int lockFlg = JsonObject.GetIntegerForKey (userEquipmentList, DefsJsonKey.Thumbnail.LOCK_FLG);
        int newFlg = JsonObject.GetIntegerForKey (userEquipmentList, DefsJsonKey.Thumbnail.NEW_FLG);

        // The equipment flags are decoded by the same rule as the card flags, into the separate
        // Equip entries.
        _flgList [enumToInt (ThumbnailFlg.EquipUseFlg)] = useFlg == 1 ? true : false;
        _flgList [enumToInt (ThumbnailFlg.EquipLockFlg)] = lockFlg == 1 ? true : false;
        _flgList [enumToInt (ThumbnailFlg.EquipNewFlg)] = newFlg == 1 ? true : false;

      }
    }

  }


  /**
   * マスターデータの情報を格納する
   */
  void setCardMasterData ()
  {
    // Both lookups run even when nothing was read, with -1 as the key in that case; only the null
    // checks below decide whether any values are copied.
    Dictionary<string, object> cardMasterDataObj = CacheMasterDataManager.getCardMasterByPrimaryKey (
                                                     getId (ThumbnailId.CardId)
                                                   );

    Dictionary<string, object> equipmentMasterDataObj = CacheMasterDataManager.getEquipmentMasterByPrimaryKey (
                                                          getId (ThumbnailId.EquipmentId)
                                                        );


    // Without a card master row, CharacterId, LimitBreakCountMax and every card master status stay
    // -1, and setCalculationStatus then works from those -1 values.
    if (cardMasterDataObj != null) {
      _idList [enumToInt (ThumbnailId.CharacterId)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.CHARACTER_ID);
      _statusList [enumToInt (ThumbnailStatus.LimitBreakCountMax)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.LIMIT_COUNT_MAX);
      //カード固有の情報を追加
      _statusList [enumToInt (ThumbnailStatus.Element)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.ELEMENT);
      _statusList [enumToInt (ThumbnailStatus.Rarity)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.RARITY);
      _statusList [enumToInt (ThumbnailStatus.Cost)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.COST);
      _statusList [enumToInt (ThumbnailStatus.Price)] =	JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.PRICE);
      _statusList [enumToInt (ThumbnailStatus.AttackTrend)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.ATTACK_TREND);
      _statusList [enumToInt (ThumbnailStatus.AttackDefault)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.ATTACK_DEF);
      _statusList [enumToInt (ThumbnailStatus.AttackMax)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.ATTACK_MAX);
      _statusList [enumToInt (ThumbnailStatus.SpeedTrand)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.SPEED_TREND);
      _statusList [enumToInt (ThumbnailStatus.SpeedDefault)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.SPEED_DEF);
      _statusList [enumToInt (ThumbnailStatus.SpeedMax)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.SPEED_MAX);
      _statusList [enumToInt (ThumbnailStatus.HpTrend)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.HP_TREND);
      _statusList [enumToInt (ThumbnailStatus.HpDefault)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.HP_DEF);
      _statusList [enumToInt (ThumbnailStatus.HpMax)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.HP_MAX);
      _statusList [enumToInt (ThumbnailStatus.DefenseTrend)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.DEFENSE_TREND);
      _statusList [enumToInt (ThumbnailStatus.DefenseDefault)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.DEFENSE_DEF);
      _statusList [enumToInt (ThumbnailStatus.DefenseMax)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.DEFENSE_MAX);
      _statusList [enumToInt (ThumbnailStatus.RecoveryTrend)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.RECOVERY_TREND);
      _statusList [enumToInt (ThumbnailStatus.RecoveryDefault)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.RECOVERY_DEF);
      _statusList [enumToInt (ThumbnailStatus.RecoveryMax)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.RECOVERY_MAX);
      _statusList [enumToInt (ThumbnailStatus.EvadeTrend)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.EVADE_TREND);
      _statusList [enumToInt (ThumbnailStatus.EvadeDefault)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.EVADE_DEF);
      _statusList [enumToInt (ThumbnailStatus.EvadeMax)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.EVADE_MAX);
      _statusList [enumToInt (ThumbnailStatus.TechniqueTrend)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.TECHNIQUE_TREND);
      _statusList [enumToInt (ThumbnailStatus.TechniqueDefault)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.TECHNIQUE_DEF);
      _statusList [enumToInt (ThumbnailStatus.TechniqueMax)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.TECHNIQUE_MAX);
      _statusList [enumToInt (ThumbnailStatus.CriticalPercent)] = JsonObject.GetIntegerForKey (cardMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.CRITICAL_PERCENT);
      
    } else {
      // Only the log text depends on IsSecret; neither branch fills any values.
      if (getFlg (ThumbnailFlg.IsSecret)) {
        Lg.d("シークレットモードの為、マスター情報は参照しません。");
      }else 
      {
        Lg.d ("マスターデータがありません。");
      }
    }
    // For equipped cards, the equipment's limit-break maximum goes to its own slot, beside the
    // card's.
    if (_flgList[enumToInt(ThumbnailFlg.EquippedFlg)] && equipmentMasterDataObj != null) {
      // EquippedFlg can be true from SET_USER_EQUIPMENT_ID alone while EquipmentId is still -1. In
      // that case the equipment lookup used -1 as its key, and this block is skipped if it
      // returned null.
      _statusList [enumToInt (ThumbnailStatus.EquipmentLimitBreakCountMax)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.LIMIT_COUNT_MAX);

      // No HP or recovery values are read for equipment, which matches the equipment calculation:
      // it derives neither.
      _statusList [enumToInt (ThumbnailStatus.EquipmentElement)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.ELEMENT);
      _statusList [enumToInt (ThumbnailStatus.EquipmentRarity)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.RARITY);
      _statusList [enumToInt (ThumbnailStatus.EquipmentCost)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.COST);
      _statusList [enumToInt (ThumbnailStatus.EquipmentPrice)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.PRICE);
      _statusList [enumToInt (ThumbnailStatus.EquipmentAttackTrend)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.ATTACK_TREND);
      _statusList [enumToInt (ThumbnailStatus.EquipmentAttackDefault)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.ATTACK_DEF);
      _statusList [enumToInt (ThumbnailStatus.EquipmentAttackMax)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.ATTACK_MAX);
      _statusList [enumToInt (ThumbnailStatus.EquipmentSpeedTrand)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.SPEED_TREND);
      _statusList [enumToInt (ThumbnailStatus.EquipmentSpeedDefault)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.SPEED_DEF);
      _statusList [enumToInt (ThumbnailStatus.EquipmentSpeedMax)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.SPEED_MAX);
      _statusList [enumToInt (ThumbnailStatus.EquipmentDefenseTrend)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.DEFENSE_TREND);
      _statusList [enumToInt (ThumbnailStatus.EquipmentDefenseDefault)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.DEFENSE_DEF);
      _statusList [enumToInt (ThumbnailStatus.EquipmentDefenseMax)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.DEFENSE_MAX);
      _statusList [enumToInt (ThumbnailStatus.EquipmentEvadeTrend)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.EVADE_TREND);
      _statusList [enumToInt (ThumbnailStatus.EquipmentEvadeDefault)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.EVADE_DEF);
      _statusList [enumToInt (ThumbnailStatus.EquipmentEvadeMax)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.EVADE_MAX);
      _statusList [enumToInt (ThumbnailStatus.EquipmentTechniqueTrend)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.TECHNIQUE_TREND);
      _statusList [enumToInt (ThumbnailStatus.EquipmentTechniqueDefault)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.TECHNIQUE_DEF);
      _statusList [enumToInt (ThumbnailStatus.EquipmentTechniqueMax)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.TECHNIQUE_MAX);
      _statusList [enumToInt (ThumbnailStatus.EquipmentCriticalPercent)] = JsonObject.GetIntegerForKey (equipmentMasterDataObj, DefsJsonKey.Thumbnail.ThumbnailMaster.CRITICAL_PERCENT);

    } else {
      // Also logged for every unequipped card, because the condition fails on EquippedFlg alone.
      Debug.Log ("装備のマスター情報がありません");
    }


  }

  /**
   * マスターデータから取得した情報を加工しデータを書き込んであげる
   */
  void setCalculationStatus ()
  {
    // MaxLevel comes from Rarity and the constant Defs.CARD_LIMITBREAK_MAX_COUNT, not from the
    // card's own LimitBreakCount.
    _statusList [enumToInt (ThumbnailStatus.MaxLevel)] = CardLevel.getCardMaxLevel (getStatus (ThumbnailStatus.Rarity), Defs.CARD_LIMITBREAK_MAX_COUNT);

    //現在処理中のサムネイルの上限とレベルを取得しておく
    int maxLevel = _statusList [enumToInt (ThumbnailStatus.MaxLevel)];
    // Each stat is derived in two steps. calculationParam receives maxLevel, Level and the stat's
    // Default, Max and Trend values; its result then goes to calculationRisingParam with a
    // per-stat Defs rising constant and the stat's add count.
    int lv = _statusList [enumToInt (ThumbnailStatus.Level)];

    //計算式によって求まったパラメータを一時的に格納する変数達
    int tmpHp = CreateThumbnailNodeController.calculationParam (
                  maxLevel,
                  lv,
                  _statusList [enumToInt (ThumbnailStatus.HpDefault)],
                  _statusList [enumToInt (ThumbnailStatus.HpMax)],
                  _statusList [enumToInt (ThumbnailStatus.HpTrend)]
                );

    int tmpAttack = CreateThumbnailNodeController.calculationParam (
                      maxLevel,
                      lv,
                      _statusList [enumToInt (ThumbnailStatus.AttackDefault)],
                      _statusList [enumToInt (ThumbnailStatus.AttackMax)],
                      _statusList [enumToInt (ThumbnailStatus.AttackTrend)]
                    );

    int tmpSpeed = CreateThumbnailNodeController.calculationParam (
                     maxLevel,
                     lv,
                     _statusList [enumToInt (ThumbnailStatus.SpeedDefault)],
                     _statusList [enumToInt (ThumbnailStatus.SpeedMax)],
                     _statusList [enumToInt (ThumbnailStatus.SpeedTrand)]
                   );

    int tmpDefense = CreateThumbnailNodeController.calculationParam (
                       maxLevel,
                       lv,
                       _statusList [enumToInt (ThumbnailStatus.DefenseDefault)],
                       _statusList [enumToInt (ThumbnailStatus.DefenseMax)],
                       _statusList [enumToInt (ThumbnailStatus.DefenseTrend)]
                     );

    int tmpRecovery = CreateThumbnailNodeController.calculationParam (
                        maxLevel,
                        lv,
                        _statusList [enumToInt (ThumbnailStatus.RecoveryDefault)],
                        _statusList [enumToInt (ThumbnailStatus.RecoveryMax)],
                        _statusList [enumToInt (ThumbnailStatus.RecoveryTrend)]
                      );

    int tmpTechnique = CreateThumbnailNodeController.calculationParam (
                         maxLevel,
                         lv,
                         _statusList [enumToInt (ThumbnailStatus.TechniqueDefault)],
                         _statusList [enumToInt (ThumbnailStatus.TechniqueMax)],
                         _statusList [enumToInt (ThumbnailStatus.TechniqueTrend)]
                       );

    int tmpEvade = CreateThumbnailNodeController.calculationParam (
                     maxLevel,
                     lv,
                     _statusList [enumToInt (ThumbnailStatus.EvadeDefault)],
                     _statusList [enumToInt (ThumbnailStatus.EvadeMax)],
                     _statusList [enumToInt (ThumbnailStatus.EvadeTrend)]
                   );



    // HP, attack, speed and defence use the add counts read from JSON; a count that was not read
    // stays -1 and is passed through unclamped.
    int calculationHp = CreateThumbnailNodeController.calculationRisingParam(tmpHp, Defs.ADD_HP_RISING_VALUE, _statusList[ enumToInt( ThumbnailStatus.AddHpCount )]);
    int calculationAttack = CreateThumbnailNodeController.calculationRisingParam(tmpAttack, Defs.ADD_ATTACK_RISING_VALUE, _statusList[ enumToInt( ThumbnailStatus.AddAttackCount )]);
    int calculationSpeed = CreateThumbnailNodeController.calculationRisingParam(tmpSpeed, Defs.ADD_SPEED_RISING_VALUE, _statusList[ enumToInt( ThumbnailStatus.AddSpeedCount )]);
    int calculationDefence = CreateThumbnailNodeController.calculationRisingParam(tmpDefense, Defs.ADD_DEFENSE_RISING_VALUE, _statusList[ enumToInt( ThumbnailStatus.AddDefenseCount )]);
    // AddTechniqueCount and AddEvadeCount are never read from JSON in this struct, so they are
    // still -1 here. Mathf.Max lifts that to 0 before the rising step, for example -1 becomes 0,
    // while a count of 3 would pass through as 3.
    int calculationTechnique = CreateThumbnailNodeController.calculationRisingParam(tmpTechnique, Defs.ADD_TECHNIQUE_RISING_VALUE, Mathf.Max (0, _statusList[ enumToInt( ThumbnailStatus.AddTechniqueCount )]));
    int calculationEvade = CreateThumbnailNodeController.calculationRisingParam(tmpEvade, Defs.ADD_EVADE_RISING_VALUE, Mathf.Max (0, _statusList[ enumToInt( ThumbnailStatus.AddEvadeCount )]));

    _statusList [enumToInt (ThumbnailStatus.CalculationHp)] = calculationHp;
    _statusList [enumToInt (ThumbnailStatus.CalculationAttack)] = calculationAttack;
    _statusList [enumToInt (ThumbnailStatus.CalculationSpeed)] = calculationSpeed;
    // The defence result is stored under CalculationDefault.
    _statusList [enumToInt (ThumbnailStatus.CalculationDefault)] = calculationDefence;
    // Recovery skips the rising step and is stored directly from calculationParam, so no recovery
    // add count is applied.
    _statusList [enumToInt (ThumbnailStatus.CalculationRecovery)] = tmpRecovery;
    _statusList [enumToInt (ThumbnailStatus.CalculationTechnique)] = calculationTechnique;
    _statusList [enumToInt (ThumbnailStatus.CalculationEvade)] = calculationEvade;

    // Only technique and evade get letter text from getParamAlphabet; callers read it back through
    // getSortStatusText.
    _statusTextList [enumToInt (ThumbnailTextType.TechniqueText)] = CreateThumbnailNodeController.getParamAlphabet (calculationTechnique);
    _statusTextList [enumToInt (ThumbnailTextType.EvadeText)] = CreateThumbnailNodeController.getParamAlphabet (calculationEvade);


    //装備の情報の計算も
    //カードの情報を格納し終わったら、装備除法の計算も同じことを行えば良い
    if (_flgList[enumToInt (ThumbnailFlg.EquippedFlg)])
    {
      // The equipment repeats the card path over five stats only: attack, speed, defence,
      // technique and evade. Its max level uses EquipmentRarity with the same card limit-break
      // constant. This runs whenever EquippedFlg is set, even if the equipment master row was
      // missing and its statuses are still -1.
      _statusList [enumToInt (ThumbnailStatus.EquipmentMaxLevel)] = CardLevel.getCardMaxLevel (_statusList [enumToInt (ThumbnailStatus.EquipmentRarity)], Defs.CARD_LIMITBREAK_MAX_COUNT);

      //現在処理中のサムネイルの上限とレベルを取得しておく
      int equipmentMaxLevel = _statusList [enumToInt (ThumbnailStatus.EquipmentMaxLevel)];
      // EquipmentLevel keeps its -1 default when the equipment block in setUserCardData did not
      // run.
      int equipmentLv = _statusList [enumToInt (ThumbnailStatus.EquipmentLevel)];

      //計算式によって求まったパラメータを一時的に格納する変数達

      int tmpAttackEquipment = CreateThumbnailNodeController.calculationParam (
                                 equipmentMaxLevel,
                                 equipmentLv,
                                 _statusList [enumToInt (ThumbnailStatus.EquipmentAttackDefault)],
                                 _statusList [enumToInt (ThumbnailStatus.EquipmentAttackMax)],
                                 _statusList [enumToInt (ThumbnailStatus.EquipmentAttackTrend)]
                               );

      int tmpSpeedEquipment = CreateThumbnailNodeController.calculationParam (
                                equipmentMaxLevel,
                                equipmentLv,
                                _statusList [enumToInt (ThumbnailStatus.EquipmentSpeedDefault)],
                                _statusList [enumToInt (ThumbnailStatus.EquipmentSpeedMax)],
                                _statusList [enumToInt (ThumbnailStatus.EquipmentSpeedTrand)]
                              );

      int tmpDefenseEquipment = CreateThumbnailNodeController.calculationParam (
                                  equipmentMaxLevel,
                                  equipmentLv,
                                  _statusList [enumToInt (ThumbnailStatus.EquipmentDefenseDefault)],
                                  _statusList [enumToInt (ThumbnailStatus.EquipmentDefenseMax)],
                                  _statusList [enumToInt (ThumbnailStatus.EquipmentDefenseTrend)]
                                );

      int tmpTechniqueEquipment = CreateThumbnailNodeController.calculationParam (
                                    equipmentMaxLevel,
                                    equipmentLv,
                                    _statusList [enumToInt (ThumbnailStatus.EquipmentTechniqueDefault)],
                                    _statusList [enumToInt (ThumbnailStatus.EquipmentTechniqueMax)],
                                    _statusList [enumToInt (ThumbnailStatus.EquipmentTechniqueTrend)]
                                  );

      int tmpEvadeEquipment = CreateThumbnailNodeController.calculationParam (
                                equipmentMaxLevel,
                                equipmentLv,
                                _statusList [enumToInt (ThumbnailStatus.EquipmentEvadeDefault)],
                                _statusList [enumToInt (ThumbnailStatus.EquipmentEvadeMax)],
                                _statusList [enumToInt (ThumbnailStatus.EquipmentEvadeTrend)]
                              );

      // The equipment stats reuse the card's per-stat Defs rising constants.
      int calculationAttackEquipment = CreateThumbnailNodeController.calculationRisingParam(tmpAttackEquipment, Defs.ADD_ATTACK_RISING_VALUE, _statusList[ enumToInt( ThumbnailStatus.EquipmentAddAttackCount )]);
      int calculationSpeedEquipment = CreateThumbnailNodeController.calculationRisingParam(tmpSpeedEquipment, Defs.ADD_SPEED_RISING_VALUE, _statusList[ enumToInt( ThumbnailStatus.EquipmentAddSpeedCount )]);
      int calculationDefenceEquipment = CreateThumbnailNodeController.calculationRisingParam(tmpDefenseEquipment, Defs.ADD_DEFENSE_RISING_VALUE, _statusList[ enumToInt( ThumbnailStatus.EquipmentAddDefenseCount )]);
      // As with the card, the equipment technique and evade add counts are never read, and
      // Mathf.Max lifts their -1 to 0.
      int calculationTechniqueEquipment = CreateThumbnailNodeController.calculationRisingParam(tmpTechniqueEquipment, Defs.ADD_TECHNIQUE_RISING_VALUE, Mathf.Max (0, _statusList[enumToInt( ThumbnailStatus.EquipmentAddTechniqueCount )]));
      int calculationEvadeEquipment = CreateThumbnailNodeController.calculationRisingParam(tmpEvadeEquipment, Defs.ADD_EVADE_RISING_VALUE, Mathf.Max (0, _statusList[enumToInt( ThumbnailStatus.EquipmentAddEvadeCount )]));

      _statusList [enumToInt (ThumbnailStatus.EquipmentCalculationAttack)] = calculationAttackEquipment;
      _statusList [enumToInt (ThumbnailStatus.EquipmentCalculationSpeed)] = calculationSpeedEquipment;
      _statusList [enumToInt (ThumbnailStatus.EquipmentCalculationDefence)] = calculationDefenceEquipment;
      _statusList [enumToInt (ThumbnailStatus.EquipmentCalculationTechnique)] = calculationTechniqueEquipment;
      _statusList [enumToInt (ThumbnailStatus.EquipmentCalculationEvade)] = calculationEvadeEquipment;

      // Written only for equipped cards; otherwise these texts stay string.Empty.
      _statusTextList [enumToInt (ThumbnailTextType.EquipmentTechniqueText)] = CreateThumbnailNodeController.getParamAlphabet (calculationTechniqueEquipment);
      _statusTextList [enumToInt (ThumbnailTextType.EquipmentEvadeText)] = CreateThumbnailNodeController.getParamAlphabet (calculationEvadeEquipment);

    }

  }

  /**
   * ステータスを返す
   */
  public int getStatus (ThumbnailStatus type)
  {
    // Returns -1 for any status that no step wrote. A value not defined in ThumbnailStatus makes
    // enumToInt return -1, and this read then throws IndexOutOfRangeException.
    return _statusList [enumToInt (type)];
  }

  /**
   * フラグを返す
   */
  public bool getFlg (ThumbnailFlg type)
  {
    // A value not defined in ThumbnailFlg likewise maps to -1 and throws.
    return _flgList [enumToInt (type)];
  }

  /**
   * IDを返す
   */
  public int getId (ThumbnailId type)
  {
    // Ids that were read neither from JSON nor from master data return -1.
    return _idList [enumToInt (type)];
  }

  /**
   * ソートに使用する変数を返す
   */
  public int getSortStatus (ThumbnailSortType sortType)
  {

    int data = 0;
    // CardId and UserCardId read the id array. Every other sort type reads the status array, so
    // each of those members must have a ThumbnailStatus counterpart with the same number.
    if (sortType == ThumbnailSortType.CardId || sortType == ThumbnailSortType.UserCardId) {
      // Enum.Parse on the member's own name returns that same member. The index used is therefore
      // sortType's numeric value read as a ThumbnailId, minus 2000, so both enums must give these
      // members equal numbers.
      var tmpData = (ThumbnailId)System.Enum.Parse (typeof(ThumbnailSortType), sortType.ToString ());
      //変換してデータを返す
      data = _idList [enumToInt (tmpData)];

    } else {
      // The status branch uses sortType's number directly as a ThumbnailStatus index, with no
      // offset. A number not defined in ThumbnailStatus yields -1, and the read throws.
      var tmpData = (ThumbnailStatus)System.Enum.Parse (typeof(ThumbnailSortType), sortType.ToString ());
      //変換してデータを返す
      data = _statusList [enumToInt (tmpData)];

    }



    return data;
  }

  /**
   * 初期か慮の具合で判定出来ないデータを取りたい場合に呼び出す
   * このメソッドは、enum側で管理してある型を渡すことで値を返すようにしてあります。
   * //例 ThumbnailTextType.TechniqueText
   **/
  public string getSortStatusText (ThumbnailTextType sortType)
  {
    // Returns string.Empty for any text type that was not filled, such as the equipment texts of
    // an unequipped card.
    return _statusTextList [enumToInt (sortType)];
  }


  /**
   * ステータスで使用するには必須です
   */
  private int enumToInt (ThumbnailStatus type)
  {
    // ThumbnailStatus values are used as indices unchanged, so they must start at 0 and run
    // without gaps to fit the array sized by the member count.
    int index = (int)type;
    // IsDefined is given the int here, which tests the same numeric value as passing the enum; an
    // undefined value returns -1, so the caller's array read throws.
    return System.Enum.IsDefined (typeof(ThumbnailStatus), index) ? index : -1;
  }



  /**
   * 文字列を持つenumを定義した場合に使用する
   */
  private int enumToInt (ThumbnailTextType type)
  {
    // Text types carry an offset of 3000, so a value of 3002 maps to index 2. IsDefined is checked
    // on the enum value, and an undefined value returns -1.
    int index = (int)type - 3000;
    return System.Enum.IsDefined (typeof(ThumbnailTextType), type) ? index : -1;
  }

  /**
   * フラグを持つenumを定義した場合に使用する
   */
  private int enumToInt (ThumbnailFlg type)
  {
    // Flags carry an offset of 1000, so a flag valued 1001 reads index 1.
    int index = (int)type - 1000;
    return System.Enum.IsDefined (typeof(ThumbnailFlg), type) ? index : -1;
  }

  /**
   * IDを持つenumを定義した場合に使用する
   */
  private int enumToInt (ThumbnailId type)
  {
    // Ids carry an offset of 2000, so an id type valued 2003 reads index 3.
    int index = (int)type - 2000;
    return System.Enum.IsDefined (typeof(ThumbnailId), type) ? index : -1;
  }
}
