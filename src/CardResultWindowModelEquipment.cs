/*
 * Builds the result-window model for an equipment item from a server response, for composition,
 * limit-break and evolution results. DeSerialize drives everything: it passes the response to
 * CacheMasterDataManager, reads the user's item ids and limit-break counts (setUserDate), loads
 * master rows for those ids (setCardMasterDate), then loads the skill row (setSkillMasterDate),
 * and finally derives levels, level caps and before/after stats. The helpers only fill inherited
 * fields, so their order inside DeSerialize is what lets later steps see the ids, rarities and
 * skill id they need. Evolution results take a separate path at each stage, using the evolved
 * item's master row and level.
 */
using System.Collections.Generic;
using Common;

/// <summary>
/// 装備のカード結果ウインドウのモデルクラス
/// </summary>
public class CardResultWindowModelEquipment : CardResultWindowModel {

	/// コンストラクタ
	public CardResultWindowModelEquipment( ResultType type ) : base( type )
	{
		// Marks the model as equipment; every master lookup in this class goes through the
		// equipment and skill tables, not the card table.
		_cardType = Defs.CardType.Equipment;

	}

	/// JSONデータから自身にデータを構築する。
	public override void DeSerialize( Dictionary<string, object> jsonObj )
	{
	

		// Runs first, before setCardMasterDate and setSkillMasterDate look up rows by primary key
		// through the same manager.
		CacheMasterDataManager.setEquipmentMasterDataList( jsonObj );

		// Fills _baseCardId and, for evolution, _evoCardId; both must be set before the next line,
		// which passes them as arguments.
		setUserDate( jsonObj );
		// A zero _evoCardId selects the base-item branch, so this call depends on setUserDate
		// having cleared or set that field.
		setCardMasterDate( _baseCardId, _evoCardId );
		// Uses _baseCardSkillId, which setCardMasterDate sets, so this call must come after it.
		setSkillMasterDate();

		//装備のレベル系はカードと扱いが違う
		if ( _type != ResultType.EVOLUTION ) {
			// Composition and limit-break responses carry before/after values for level, skill
			// level, add counts and limit breaks directly, so each is read as an integer by key.
			_getExp = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_EXP );

			_baseLevel = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_BASE_EQUIP_LEVEL );
			_afterLevel = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_AFTER_EQUIP_LEVEL );
			// _level shows the after value; e.g. base 10 and after 14 give _differenceLevel 4 and
			// _level 14.
			_differenceLevel = _afterLevel - _baseLevel;
			_level = _afterLevel;

			_baseSkillLevel = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_BASE_SKILL_LEVEL );
			_afterSkillLevel = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_AFTER_SKILL_LEVEL );

			_baseAddHpCount = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_BASE_ADD_HP_COUNT );
			_afterAddHpCount = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_AFTER_ADD_HP_COUNT );
			_baseAddAttackCount = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_BASE_ADD_ATTACK_COUNT );
			_afterAddAttackCount = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_AFTER_ADD_ATTACK_COUNT );
			_baseAddDefenseCount = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_BASE_ADD_DEFENSE_COUNT );
			_afterAddDefenseCount = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_AFTER_ADD_DEFENSE_COUNT );

			// These two counts use the limit-break result keys rather than the composition keys,
			// and they feed _baseMaxLevel and _afterMaxLevel below.
			_baseLimitBreakCount = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardLimitBreackResult.BASE_LIMIT_BREAK_COUTN );
			_afterLimitBreakCount = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardLimitBreackResult.AFTER_LIMIT_BREAK_COUTN );
		}
		else {
			// An evolution result carries no gained experience here, so it is fixed at 0.
			_getExp = 0;

			// Both levels equal the evolved item's level from setUserDate, so _differenceLevel is
			// always 0; skill levels and add counts are not read on this path and keep whatever
			// values the fields already hold.
			_baseLevel = _evoLevel;
			_afterLevel = _evoLevel;
			_differenceLevel = _afterLevel - _baseLevel;
			_level = _afterLevel;

		
			// Zeroed here; the evolution cap calculation below uses _baseCardLimitBreakCount and
			// _evoCardLimitBreakCount instead.
			_baseLimitBreakCount = 0;
			_afterLimitBreakCount = 0;
		}



		//カード合成結果
		_result = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.COMP_RESULT );

		//レベル上限
		if ( _type != ResultType.EVOLUTION ) {
			// Both caps use _baseRarity and differ only in limit-break count; e.g. if the cap were
			// 40 at 0 breaks and 50 at 1, a 0-to-1 limit break gives _differenceMaxLevel 10.
			_baseMaxLevel = CardLevel.getCardMaxLevel( _baseRarity, _baseLimitBreakCount );
			_afterMaxLevel = CardLevel.getCardMaxLevel( _baseRarity, _afterLimitBreakCount );

			// _mostUpperLimitLevel is the cap at Defs.CARD_LIMITBREAK_MAX_COUNT breaks, and the
			// stat formulas below take it rather than the current cap.
			_mostUpperLimitLevel = CardLevel.getCardMaxLevel( _baseRarity, Defs.CARD_LIMITBREAK_MAX_COUNT );
			_differenceMaxLevel = _afterMaxLevel - _baseMaxLevel;
		}
		else {

			//進化前カードと進化先カードの開花回数を使ってレベル上限を出す

			_baseMaxLevel = CardLevel.getCardMaxLevel( _baseRarity, _baseCardLimitBreakCount );
			// The base cap uses the pre-evolution rarity and break count while the after cap uses
			// the evolved ones, so _differenceMaxLevel reflects a change of rarity as well as of
			// breaks.
			_afterMaxLevel = CardLevel.getCardMaxLevel( _evoRarity, _evoCardLimitBreakCount );

			// On this path the absolute cap follows the evolved rarity.
			_mostUpperLimitLevel = CardLevel.getCardMaxLevel( _evoRarity, Defs.CARD_LIMITBREAK_MAX_COUNT );
			_differenceMaxLevel = _afterMaxLevel - _baseMaxLevel;
		}


		//ステータス
		CardMasterModel.CardParameter baseHpCardParemter = new CardMasterModel.CardParameter( _baseHpDef, _baseHpMax, CardTrend.getTrend( _baseHpTrend ) );
		// Each stat is computed twice from the same master parameter and the same
		// _mostUpperLimitLevel, changing only the level and the add count; in an evolution result
		// the parameter values come from the evolved item's row, because setCardMasterDate stores
		// them in the _base fields.
		int baseHp = CardMasterModel.calculateParameter( baseHpCardParemter, _mostUpperLimitLevel, _baseLevel, Defs.ADD_HP_RISING_VALUE, _baseAddHpCount );
		int afterHp = CardMasterModel.calculateParameter( baseHpCardParemter, _mostUpperLimitLevel, _afterLevel, Defs.ADD_HP_RISING_VALUE, _afterAddHpCount );
		// E.g. baseHp 120 and afterHp 150 give _differenceHp 30 and _hp 150.
		_differenceHp = afterHp - baseHp;
		_hp = afterHp;


		CardMasterModel.CardParameter baseAttackCardParemter = new CardMasterModel.CardParameter( _baseAttackDef, _baseAttackMax, CardTrend.getTrend( _baseAttackTrend ) );
		// Attack repeats the HP pattern with its own rising value and add counts.
		int baseAttack = CardMasterModel.calculateParameter( baseAttackCardParemter, _mostUpperLimitLevel, _baseLevel, Defs.ADD_ATTACK_RISING_VALUE, _baseAddAttackCount );
		int afterAttack = CardMasterModel.calculateParameter( baseAttackCardParemter, _mostUpperLimitLevel, _afterLevel, Defs.ADD_ATTACK_RISING_VALUE, _afterAddAttackCount );
		_differenceAttack = afterAttack - baseAttack;
		_attack = afterAttack;


		CardMasterModel.CardParameter baseDefenseCardParemter = new CardMasterModel.CardParameter( _baseDefenseDef, _baseDefenseMax, CardTrend.getTrend( _baseDefenseTrend ) );
		int baseDefense = CardMasterModel.calculateParameter( baseDefenseCardParemter, _mostUpperLimitLevel, _baseLevel, Defs.ADD_DEFENSE_RISING_VALUE, _baseAddDefenseCount );
		int afterDefense = CardMasterModel.calculateParameter( baseDefenseCardParemter, _mostUpperLimitLevel, _afterLevel, Defs.ADD_DEFENSE_RISING_VALUE, _afterAddDefenseCount );
		_differenceDefense = afterDefense - baseDefense;
		_defense = afterDefense;
		
		CardMasterModel.CardParameter baseRecoveryCardParemter = new CardMasterModel.CardParameter( _baseRecoveryDef, _baseRecoveryMax, CardTrend.getTrend( _baseRecoveryTrend ) );
		// Recovery, speed, evade and technique pass 0 as both rising value and count, so their
		// before and after values differ only through level.
		int baseRecovery = CardMasterModel.calculateParameter( baseRecoveryCardParemter, _mostUpperLimitLevel, _baseLevel, 0, 0 );
		int afterRecovery = CardMasterModel.calculateParameter( baseRecoveryCardParemter, _mostUpperLimitLevel, _afterLevel, 0, 0 );
		_differenceRecovery = afterRecovery - baseRecovery;
		_recovery = afterRecovery;
		
		CardMasterModel.CardParameter baseSpeedCardParemter = new CardMasterModel.CardParameter( _baseSpeedDef, _baseSpeedMax, CardTrend.getTrend( _baseSpeedTrend ) );
		int baseSpeed = CardMasterModel.calculateParameter( baseSpeedCardParemter, _mostUpperLimitLevel, _baseLevel, 0, 0 );
		int afterSpeed = CardMasterModel.calculateParameter( baseSpeedCardParemter, _mostUpperLimitLevel, _afterLevel, 0, 0 );
		_differenceSpeed = afterSpeed - baseSpeed;
		_speed = afterSpeed;
		
		CardMasterModel.CardParameter baseEvadeCardParemter = new CardMasterModel.CardParameter( _baseEvadeDef, _baseEvadeMax, CardTrend.getTrend( _baseEvadeTrend ) );
		int baseEvade = CardMasterModel.calculateParameter( baseEvadeCardParemter, _mostUpperLimitLevel, _baseLevel, 0, 0 );
		int afterEvade = CardMasterModel.calculateParameter( baseEvadeCardParemter, _mostUpperLimitLevel, _afterLevel, 0, 0 );
		_differenceEvade = afterEvade - baseEvade;
		_evade = afterEvade;
		
		CardMasterModel.CardParameter baseTechniqueCardParemter = new CardMasterModel.CardParameter( _baseTechniqueDef, _baseTechniqueMax, CardTrend.getTrend( _baseTechniqueTrend ) );
		int baseTechnique = CardMasterModel.calculateParameter( baseTechniqueCardParemter, _mostUpperLimitLevel, _baseLevel, 0, 0 );  
		int afterTechnique = CardMasterModel.calculateParameter( baseTechniqueCardParemter, _mostUpperLimitLevel, _afterLevel, 0, 0 );
		_differenceTechnique = afterTechnique - baseTechnique;
		_Technique = afterTechnique;
	

	}

	/// レスポンスからユーザーデータを設定する
	private void setUserDate( Dictionary<string, object> jsonObj )
	{

		// Cleared first so a non-evolution result, or an evolution response without an evolved
		// entry, leaves _evoCardId at 0 and sends setCardMasterDate down its base-row branch.
		_evoCardId = 0;
		_evoCardLimitBreakCount = 0;

		// A result type with no matching case changes only the two fields cleared above.
		switch ( _type )
		{
		// Composition and limit-break responses share one shape: the id and limit-break count come
		// from the DETAIL object, and if DETAIL is absent _baseCardId and _baseCardLimitBreakCount
		// keep their previous values.
		case ResultType.COMPOSITION:
			if ( jsonObj.ContainsKey( DefsJsonKey.Equipment.DETAIL ) ) {
				Dictionary<string, object> userCardDic = JsonObject.GetJsonDicForKey( jsonObj, DefsJsonKey.Equipment.DETAIL );
				_baseCardId = JsonObject.GetIntegerForKey( userCardDic, DefsJsonKey.Equipment.EQUIPMENT_ID );
				_baseCardLimitBreakCount = JsonObject.GetIntegerForKey( userCardDic, DefsJsonKey.Card.LIMIT_BREAK_COUNT );
			}
			break;
		case ResultType.LIMITBREAK:
			if ( jsonObj.ContainsKey( DefsJsonKey.Equipment.DETAIL ) ) {
				Dictionary<string, object> userCardDic = JsonObject.GetJsonDicForKey( jsonObj, DefsJsonKey.Equipment.DETAIL );
				_baseCardId = JsonObject.GetIntegerForKey( userCardDic, DefsJsonKey.Equipment.EQUIPMENT_ID );
				_baseCardLimitBreakCount = JsonObject.GetIntegerForKey( userCardDic, DefsJsonKey.Card.LIMIT_BREAK_COUNT );
			}
			break;
		case ResultType.EVOLUTION:
			// Evolution nests both items under USER_EQUIPMENT_LIST; each entry is read only if its
			// key is present.
			if ( jsonObj.ContainsKey( DefsJsonKey.Equipment.USER_EQUIPMENT_LIST ) ) {
				Dictionary<string, object> userCardlistDic = JsonObject.GetJsonDicForKey( jsonObj, DefsJsonKey.Equipment.USER_EQUIPMENT_LIST );
				if ( userCardlistDic.ContainsKey( DefsJsonKey.Equipment.BASE_EQUIPMENT ) ) {
					Dictionary<string, object> userCardDic = JsonObject.GetJsonDicForKey( userCardlistDic, DefsJsonKey.Equipment.BASE_EQUIPMENT );
					
					_baseCardId = JsonObject.GetIntegerForKey( userCardDic, DefsJsonKey.Equipment.EQUIPMENT_ID );
					_baseCardLimitBreakCount = JsonObject.GetIntegerForKey( userCardDic, DefsJsonKey.Card.LIMIT_BREAK_COUNT );
				}
				if ( userCardlistDic.ContainsKey( DefsJsonKey.Equipment.EVO_EQUIPMENT ) ) {
					Dictionary<string, object> userCardDic = JsonObject.GetJsonDicForKey( userCardlistDic, DefsJsonKey.Equipment.EVO_EQUIPMENT );
					
					// Only the evolved entry supplies _evoLevel, which DeSerialize uses as both
					// the base and the after level.
					_evoCardId = JsonObject.GetIntegerForKey( userCardDic, DefsJsonKey.Equipment.EQUIPMENT_ID );
					_evoCardLimitBreakCount = JsonObject.GetIntegerForKey( userCardDic, DefsJsonKey.Card.LIMIT_BREAK_COUNT );
					_evoLevel = JsonObject.GetIntegerForKey( userCardDic, DefsJsonKey.Card.LEVEL );
				}
			}
			break;
		}
	}
	
	
	
	/// カードマスターデータを保持する。
	private void setCardMasterDate( int baseCardId, int evoCardId )
	{
		
		if ( evoCardId != 0 ) {
			// _baseRarity comes from the base item's master row, since DeSerialize reads it for
			// _baseMaxLevel.
			Dictionary<string, object> baseCardMasterDic = CacheMasterDataManager.getEquipmentMasterByPrimaryKey( baseCardId );
			if ( baseCardMasterDic != null ) {
				_baseRarity = JsonObject.GetIntegerForKey( baseCardMasterDic, DefsJsonKey.Card.RARITY );
			}
			// Stat parameters, name, cost and skill id are read from the evolved row but stored in
			// the _base fields, so the stat code in DeSerialize needs no evolution branch;
			// level-up type, limit max and friendship max go to _evo fields, leaving their _base
			// counterparts unchanged.
			Dictionary<string, object> evoCardMasterDic = CacheMasterDataManager.getEquipmentMasterByPrimaryKey( evoCardId );
			if ( evoCardMasterDic != null ) {
				_cardName = JsonObject.GetStringForKey( evoCardMasterDic, DefsJsonKey.Card.NAME );
				_baseHpTrend = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.HP_TREND );
				_baseHpDef = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.HP_DEF );
				_baseHpMax = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.HP_MAX );
				
				_baseAttackTrend = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.ATTACK_TREND );
				_baseAttackDef = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.ATTACK_DEF );
				_baseAttackMax = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.ATTACK_MAX );
				_baseDefenseTrend = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.DEFENSE_TREND );
				_baseDefenseDef = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.DEFENSE_DEF );
				_baseDefenseMax = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.DEFENSE_MAX );
				_baseSpeedTrend = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.SPEED_TREND );
				_baseSpeedDef = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.SPEED_DEF );
				_baseSpeedMax = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.SPEED_MAX );
				_evoLevelUpType = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.LEVEL_UP_TYPE );
				// _evoRarity feeds _afterMaxLevel and _mostUpperLimitLevel on the evolution path.
				_evoRarity = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.RARITY );
				
				_baseEvadeTrend = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.EVADE_TREND );
				_baseEvadeDef = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.EVADE_DEF );
				_baseEvadeMax = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.EVADE_MAX );
				_baseTechniqueTrend = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.TECHNIQUE_TREND );
				_baseTechniqueDef = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.TECHNIQUE_DEF );
				_baseTechniqueMax = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.TECHNIQUE_MAX );
				
				_baseRecoveryTrend = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.RECOVERY_TREND );
				_baseRecoveryDef = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.RECOVERY_DEF );
				_baseRecoveryMax = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.RECOVERY_MAX );
				_baseCardSkillId = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.CARD_SKILL_ID );
				
				_evolimitMax = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.LIMIT_MAX_CNT );
				_evoDear = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.FRIENDSHIP_MAX_POINT );
				_cost = JsonObject.GetIntegerForKey( evoCardMasterDic, DefsJsonKey.Card.COST );

			}
		}
		else {
			
			// Without an evolved id every value, including rarity and character id, comes from the
			// base item's row; a null row leaves all these fields as they were.
			Dictionary<string, object> cardMasterDic = CacheMasterDataManager.getEquipmentMasterByPrimaryKey( baseCardId );
			if ( cardMasterDic != null ) {
				
				_cardName = JsonObject.GetStringForKey( cardMasterDic, DefsJsonKey.Card.NAME );
				_baseHpTrend = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.HP_TREND );
				_baseHpDef = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.HP_DEF );
				_baseHpMax = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.HP_MAX );
				
				_baseAttackTrend = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.ATTACK_TREND );
				_baseAttackDef = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.ATTACK_DEF );
				_baseAttackMax = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.ATTACK_MAX );
				_baseDefenseTrend = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.DEFENSE_TREND );
				_baseDefenseDef = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.DEFENSE_DEF );
				_baseDefenseMax = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.DEFENSE_MAX );
				
				_baseEvadeTrend = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.EVADE_TREND );
				_baseEvadeDef = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.EVADE_DEF );
				_baseEvadeMax = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.EVADE_MAX );
				_baseTechniqueTrend = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.TECHNIQUE_TREND );
				_baseTechniqueDef = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.TECHNIQUE_DEF );
				_baseTechniqueMax = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.TECHNIQUE_MAX );
				
				_baseRecoveryTrend = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.RECOVERY_TREND );
				_baseRecoveryDef = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.RECOVERY_DEF );
				_baseRecoveryMax = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.RECOVERY_MAX );
				
				_baseSpeedTrend = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.SPEED_TREND );
				_baseSpeedDef = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.SPEED_DEF );
				_baseSpeedMax = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.SPEED_MAX );
				_baseLevelUpType = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.LEVEL_UP_TYPE );
				_baseRarity = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.RARITY );
				_baseCharacterId = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.CHARACTER_ID );

				// In an evolution result the skill id is read from the evolved item's row instead.
				_baseCardSkillId = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.CARD_SKILL_ID );
				_baselimitMax = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.LIMIT_MAX_CNT );
				_baseDear = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.FRIENDSHIP_MAX_POINT );
				_cost = JsonObject.GetIntegerForKey( cardMasterDic, DefsJsonKey.Card.COST );

			}
		}

	}
	
	
	
	/// スキルマスターデータを保持する。
	private void setSkillMasterDate()
	{
		// Looks up the skill id set by setCardMasterDate; a null row is treated as an item with no
		// skill.
		Dictionary<string, object> cardMasterDic = CacheMasterDataManager.getSkillMasterByPrimaryKey( _baseCardSkillId );
		if ( cardMasterDic != null ) {
			_skillName = JsonObject.GetStringForKey( cardMasterDic, DefsJsonKey.Skill.NAME );

			// The explanation is passed to StringRelation.substringAtCount with 35 and 0; when
			// that yields more than one piece, the first two fill the two effect lines and any
			// further pieces are not kept.
			List<string> rt = StringRelation.substringAtCount( JsonObject.GetStringForKey( cardMasterDic, DefsJsonKey.Skill.EXPLANATION ), 35, 0 );
			if ( rt.Count > 1 ) {
				_skillEffect1 = rt[0];
				_skillEffect2 = rt[1];
			}
			else {
				// With one piece or none, the whole explanation goes in the first line and
				// _skillEffect2 keeps its previous value.
				_skillEffect1 = JsonObject.GetStringForKey( cardMasterDic, DefsJsonKey.Skill.EXPLANATION );
			}
		}
		else {
			//装備にスキルなし
			_skillName = DefsStr.Skill.NONE_SKILL_NAME;
			// Both effect lines receive the same no-skill text.
			_skillEffect1 = DefsStr.Skill.NONE_SKILL_EXPLANATION;
			_skillEffect2 = DefsStr.Skill.NONE_SKILL_EXPLANATION;
		}
		
	}
}
