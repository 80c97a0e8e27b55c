/*
 * Fills the shared result model for a character card from a server response dictionary.
 * DeSerialize runs its steps in a fixed order, because each step needs fields the one before it
 * set. It registers card master data from the response, reads user card ids with setUserDate,
 * loads stat ranges, rarity and skill id with setCardMasterDate, then looks up skill text with
 * setSkillMasterDate. Next it takes before and after levels, either from result keys or, for
 * evolution, from the evolved card. Finally it derives the max levels and evaluates each stat at
 * both levels, so the screen can show current values and gains.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// カード合成の結果用モデル
/// </summary>
public class CardResultWindowModelCharacter : CardResultWindowModel
{
	///===============================================================================================
	/// @param type
	//===============================================================================================
	public CardResultWindowModelCharacter( ResultType type ):base(type)
	{
		// Set once here; DeSerialize never changes it.
		_cardType = Defs.CardType.Character;
	}
	
	///==============================================================================
	/// キャラクターカード情報に変換
	/// @param jsonObj
	//==============================================================================
	public override void DeSerialize( Dictionary<string, object> jsonObj )
	{
		//カードリレーションマスタをJSONから登録
		CacheMasterDataManager.setCardRelatedMasterDataList( jsonObj );
		// user_card_list
		setUserDate( jsonObj );
		
		// Must follow setUserDate. While _evoCardId is still 0, which holds for every case except
		// an evolution response with an evo_card entry, the master row comes from the base card;
		// otherwise it comes from the evolved card.
		setCardMasterDate(_baseCardId,_evoCardId);
		
		// Needs _baseCardSkillId, which only the previous call sets, and only when it finds a
		// master row.
		setSkillMasterDate();
		
		
		// shared_resultList
		if( _type != ResultType.EVOLUTION )
		{
			// Composition and limit break responses carry explicit before and after values, and
			// the gain is their difference. For example, base level 10 and after level 15 give
			// _differenceLevel 5 and _level 15.
			_getExp 					= JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_EXP );
			_baseLevel 					= JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_BASE_CARD_LEVEL );
			_afterLevel 				= JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_AFTER_CARD_LEVEL );
			_differenceLevel 			= _afterLevel - _baseLevel;
			_level                      = _afterLevel;
			
			_baseSkillLevel 			= JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_BASE_SKILL_LEVEL );
			_afterSkillLevel 			= JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_AFTER_SKILL_LEVEL );
			
			_baseAddHpCount 			= JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_BASE_ADD_HP_COUNT );
			_afterAddHpCount 			= JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_AFTER_ADD_HP_COUNT );
			_baseAddAttackCount 		= JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_BASE_ADD_ATTACK_COUNT );
			_afterAddAttackCount 		= JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_AFTER_ADD_ATTACK_COUNT );
			_baseAddDefenseCount 		= JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_BASE_ADD_DEFENSE_COUNT );
			_afterAddDefenseCount 		= JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.CardCompositionResult.COMP_AFTER_ADD_DEFENSE_COUNT );
			
			// Limit break counts are read from the limit break key group for composition results
			// as well.
			_baseLimitBreakCount 		= JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardLimitBreackResult.BASE_LIMIT_BREAK_COUTN );
			_afterLimitBreakCount 		= JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardLimitBreackResult.AFTER_LIMIT_BREAK_COUTN );
		}
		else
		{
			// The evolution response has no level change, so both sides use the evolved card's
			// level and the gain is 0. The add counts are not set here and keep their prior
			// values, which are 0 on a new instance.
			_getExp 					= 0;
			_baseLevel 					= _evoLevel;
			_afterLevel 				= _evoLevel;
			_differenceLevel 			= _afterLevel - _baseLevel;
			_level                      = _afterLevel;
			
			_baseSkillLevel 			= _evoSkillLevel;
			_afterSkillLevel 			= _evoSkillLevel;
			
			// These counts are 0 for evolution. The max-level step below reads the per-card counts
			// that setUserDate filled instead.
			_baseLimitBreakCount 		= 0;
			_afterLimitBreakCount 		= 0;
		}
		
		// Read for every result type, after the branch.
		_result = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.CardComposition.COMP_RESULT );
		
		// マスター設定
		if( _type != ResultType.EVOLUTION )
		{
			// Both caps use the base rarity because the card does not change, so only the limit
			// break gain moves the cap. For example, if getCardMaxLevel returned 50 before and 55
			// after, _differenceMaxLevel would be 5.
			_baseMaxLevel = CardLevel.getCardMaxLevel(_baseRarity,_baseLimitBreakCount);
			_afterMaxLevel = CardLevel.getCardMaxLevel(_baseRarity,_afterLimitBreakCount);
			// This cap, taken at the maximum limit break count, is passed to every
			// calculateParameter call below.
			_mostUpperLimitLevel = CardLevel.getCardMaxLevel(_baseRarity,Defs.CARD_LIMITBREAK_MAX_COUNT);
			_differenceMaxLevel = _afterMaxLevel - _baseMaxLevel;
		}
		else
		{
			// The before cap uses the base card's rarity and limit break count and the after cap
			// uses the evolved card's, so the difference reflects both cards.
			_baseMaxLevel = CardLevel.getCardMaxLevel(_baseRarity,_baseCardLimitBreakCount);
			_afterMaxLevel = CardLevel.getCardMaxLevel(_evoRarity,_evoCardLimitBreakCount);
			_mostUpperLimitLevel = CardLevel.getCardMaxLevel(_evoRarity,Defs.CARD_LIMITBREAK_MAX_COUNT);
			_differenceMaxLevel = _afterMaxLevel - _baseMaxLevel;
		}
		
		{
			// Each stat block builds one parameter from the master initial value, max value and
			// trend, evaluates it at the before and after level, and stores the after value and
			// the gain.
			CardMasterModel.CardParameter parameter = new CardMasterModel.CardParameter(_baseHpDef,_baseHpMax,CardTrend.getTrend(_baseHpTrend));
			// HP, attack and defense also pass their rising constant and add count, so a rise in
			// add count adds to the gain along with the level change.
			int beforeTempCalcHp = CardMasterModel.calculateParameter(parameter,_mostUpperLimitLevel,_baseLevel,Defs.ADD_HP_RISING_VALUE,_baseAddHpCount);
			int afterTempCalcHp = CardMasterModel.calculateParameter(parameter,_mostUpperLimitLevel,_afterLevel,Defs.ADD_HP_RISING_VALUE,_afterAddHpCount);
			_differenceHp = afterTempCalcHp-beforeTempCalcHp;
			_hp = afterTempCalcHp;
		}
		
		{
			CardMasterModel.CardParameter parameter = new CardMasterModel.CardParameter(_baseAttackDef,_baseAttackMax,CardTrend.getTrend(_baseAttackTrend));
			// For evolution both calls get the same level and the same add count, so the gain here
			// is 0 and only the new value changes what is shown.
			int beforeTempCalcHp = CardMasterModel.calculateParameter(parameter,_mostUpperLimitLevel,_baseLevel,Defs.ADD_ATTACK_RISING_VALUE,_baseAddAttackCount);
			int afterTempCalcHp = CardMasterModel.calculateParameter(parameter,_mostUpperLimitLevel,_afterLevel,Defs.ADD_ATTACK_RISING_VALUE,_afterAddAttackCount);
			_differenceAttack = afterTempCalcHp-beforeTempCalcHp;
			_attack = afterTempCalcHp;
		}
		
		{
			CardMasterModel.CardParameter parameter = new CardMasterModel.CardParameter(_baseDefenseDef,_baseDefenseMax,CardTrend.getTrend(_baseDefenseTrend));
			int beforeTempCalcHp = CardMasterModel.calculateParameter(parameter,_mostUpperLimitLevel,_baseLevel,Defs.ADD_DEFENSE_RISING_VALUE,_baseAddDefenseCount);
			int afterTempCalcHp = CardMasterModel.calculateParameter(parameter,_mostUpperLimitLevel,_afterLevel,Defs.ADD_DEFENSE_RISING_VALUE,_afterAddDefenseCount);
			_differenceDefense = afterTempCalcHp-beforeTempCalcHp;
			_defense = afterTempCalcHp;
		}
		
		{
			CardMasterModel.CardParameter parameter = new CardMasterModel.CardParameter(_baseRecoveryDef,_baseRecoveryMax,CardTrend.getTrend(_baseRecoveryTrend));
			// Recovery, speed, evade and technique pass 0 as both rising value and count, so their
			// gain comes only from the level difference.
			int beforeTempCalcHp = CardMasterModel.calculateParameter(parameter,_mostUpperLimitLevel,_baseLevel,0,0);
			int afterTempCalcHp = CardMasterModel.calculateParameter(parameter,_mostUpperLimitLevel,_afterLevel,0,0);
			_differenceRecovery = afterTempCalcHp-beforeTempCalcHp;
			_recovery = afterTempCalcHp;
		}
		
		{
			CardMasterModel.CardParameter parameter = new CardMasterModel.CardParameter(_baseSpeedDef,_baseSpeedMax,CardTrend.getTrend(_baseSpeedTrend));
			int beforeTempCalcHp = CardMasterModel.calculateParameter(parameter,_mostUpperLimitLevel,_baseLevel,0,0);
			int afterTempCalcHp = CardMasterModel.calculateParameter(parameter,_mostUpperLimitLevel,_afterLevel,0,0);
			_differenceSpeed = afterTempCalcHp-beforeTempCalcHp;
			_speed = afterTempCalcHp;
		}
		
		{
			CardMasterModel.CardParameter parameter = new CardMasterModel.CardParameter(_baseEvadeDef,_baseEvadeMax,CardTrend.getTrend(_baseEvadeTrend));
			int beforeTempCalcHp = CardMasterModel.calculateParameter(parameter,_mostUpperLimitLevel,_baseLevel,0,0);
			int afterTempCalcHp = CardMasterModel.calculateParameter(parameter,_mostUpperLimitLevel,_afterLevel,0,0);
			_differenceEvade = afterTempCalcHp-beforeTempCalcHp;
			_evade = afterTempCalcHp;
		}
		
		{
			CardMasterModel.CardParameter parameter = new CardMasterModel.CardParameter(_baseTechniqueDef,_baseTechniqueMax,CardTrend.getTrend(_baseTechniqueTrend));
			int beforeTempCalcHp = CardMasterModel.calculateParameter(parameter,_mostUpperLimitLevel,_baseLevel,0,0);
			int afterTempCalcHp = CardMasterModel.calculateParameter(parameter,_mostUpperLimitLevel,_afterLevel,0,0);
			_differenceTechnique = afterTempCalcHp-beforeTempCalcHp;
			_Technique = afterTempCalcHp;
		}
	}
	
	///==========================================================================================================
	/// @param jsonObj
	//==========================================================================================================
	private void setUserDate( Dictionary<string, object> jsonObj )
	{
		// Reset first so setCardMasterDate takes the base-card branch unless an evolution response
		// supplies evo_card.
		_evoCardId = 0;
		_evoCardLimitBreakCount = 0;
		switch( _type )
		{
		// If DETAIL is missing, the base id, limit break count and friendship keep their earlier
		// values.
		case ResultType.COMPOSITION:
			// 進化前(コンポーズ前)
			if ( jsonObj.ContainsKey( DefsJsonKey.UserCard.DETAIL ) )
			{
				Dictionary<string, object> gd = JsonObject.GetJsonDicForKey( jsonObj, DefsJsonKey.UserCard.DETAIL );
				_baseCardId = JsonObject.GetIntegerForKey( gd, DefsJsonKey.UserCard.CARD_ID );
				_baseCardLimitBreakCount = JsonObject.GetIntegerForKey( gd, DefsJsonKey.UserCard.LIMIT_BREAK_CNT );
				_CharaDear = JsonObject.GetIntegerForKey( gd, DefsJsonKey.UserCard.FRIEND_SHIP );
			}
			break;
		case ResultType.LIMITBREAK:
			// 進化前(コンポーズ前)
			if ( jsonObj.ContainsKey( DefsJsonKey.UserCard.DETAIL ) )
			{
				Dictionary<string, object> gd = JsonObject.GetJsonDicForKey( jsonObj, DefsJsonKey.UserCard.DETAIL );
				_baseCardId = JsonObject.GetIntegerForKey( gd, DefsJsonKey.UserCard.CARD_ID );
				_baseCardLimitBreakCount = JsonObject.GetIntegerForKey( gd, DefsJsonKey.UserCard.LIMIT_BREAK_CNT );
				_CharaDear = JsonObject.GetIntegerForKey( gd, DefsJsonKey.UserCard.FRIEND_SHIP );
			}
			break;
		// Evolution reads a nested object that holds the card before and after. Friendship is read
		// from that outer object and not from either card, so both inner branches assign the same
		// value.
		case ResultType.EVOLUTION:
			// <進化も入る>
			if ( jsonObj.ContainsKey( "user_card_list" ) )
			{
				Dictionary<string, object> ucl = JsonObject.GetJsonDicForKey( jsonObj, "user_card_list" );
				if ( ucl.ContainsKey( "base_card" ) )
				{
					Dictionary<string, object> gd = JsonObject.GetJsonDicForKey( ucl, "base_card" );
					_baseCardId = JsonObject.GetIntegerForKey( gd, DefsJsonKey.UserCard.CARD_ID );
					_baseCardLimitBreakCount = JsonObject.GetIntegerForKey( gd, DefsJsonKey.UserCard.LIMIT_BREAK_CNT );
					_CharaDear = JsonObject.GetIntegerForKey( ucl, DefsJsonKey.UserCard.FRIEND_SHIP );
				}
				// base_card and evo_card are checked separately; a missing evo_card leaves
				// _evoCardId at 0, so master data then comes from the base card.
				if ( ucl.ContainsKey( "evo_card" ) )
				{
					Dictionary<string, object> gd = JsonObject.GetJsonDicForKey( ucl, "evo_card" );
					_evoCardId = JsonObject.GetIntegerForKey( gd, DefsJsonKey.UserCard.CARD_ID );
					_evoCardLimitBreakCount = JsonObject.GetIntegerForKey( gd, DefsJsonKey.UserCard.LIMIT_BREAK_CNT );
					// Level and skill level come only from the evolved card, and DeSerialize uses
					// them as both the before and the after values.
					_evoLevel = JsonObject.GetIntegerForKey( gd, DefsJsonKey.UserCard.LEVEL );
					_evoSkillLevel = JsonObject.GetIntegerForKey( gd, DefsJsonKey.UserCard.SKILL_LEVEL );
					_CharaDear = JsonObject.GetIntegerForKey( ucl, DefsJsonKey.UserCard.FRIEND_SHIP );
				}
			}
			break;
		}
	}
	
	///==========================================================================================================
	/// @param jsonObj
	//==========================================================================================================
	private void setCardMasterDate( int baseCardId ,int evoCardId)
	{
		//情報
		if( evoCardId != 0 )
		{
			// The evolved card's master row supplies the displayed stats, name, cost and skill;
			// only rarity is also looked up for the base card.
			Torrenia.Fc.Master.CardMasterData cardMasterData = Torrenia.Fc.Master.CardMaster.GetMasterByCardId(evoCardId);
			if( cardMasterData != null )
			{
				_cardName 						= cardMasterData.Name;
				_baseAttackTrend 			= cardMasterData.AttackTrend;
				_baseAttackDef 				= cardMasterData.AttackDef;
				_baseAttackMax 				= cardMasterData.AttackMax;
				_baseDefenseTrend 			= cardMasterData.DefenseTrend;
				_baseDefenseDef 			= cardMasterData.DefenseDef;
				_baseDefenseMax 			= cardMasterData.DefenseMax;
				_baseSpeedTrend 			= cardMasterData.SpeedTrend;
				_baseSpeedDef 				= cardMasterData.SpeedDef;
				_baseSpeedMax 				= cardMasterData.SpeedMax;
				_evoLevelUpType 		= cardMasterData.LevelupType;
				
				// The evolved rarity is used for the after max level and the level cap. The base
				// rarity is taken from the base card's master for the before max level.
				_evoRarity 			= cardMasterData.Rarity;
				// If the base card has no master row, _baseRarity keeps its previous value, 0 on a
				// new instance, and that value feeds the before max level.
				Torrenia.Fc.Master.CardMasterData baseCardMasterData = Torrenia.Fc.Master.CardMaster.GetMasterByCardId(baseCardId);
				if( baseCardMasterData != null )
				{
					_baseRarity 		= baseCardMasterData.Rarity;
				}
				
				_baseEvadeTrend 				= cardMasterData.EvadeTrend;
				_baseEvadeDef 				= cardMasterData.EvadeDef;
				_baseEvadeMax 				= cardMasterData.EvadeMax;
				_baseTechniqueTrend 			= cardMasterData.TechniqueTrend;
				_baseTechniqueDef 				= cardMasterData.TechniqueDef;
				_baseTechniqueMax 				= cardMasterData.TechniqueMax;
				
				_evolimitMax 					= cardMasterData.LimitMaxCount;
				_evoDear 						= cardMasterData.FriendshipMaxPoint;
				
				_cost = cardMasterData.Cost;
				{
					_baseCardSkillId			= cardMasterData.CardSkillId;
				}
			}
		}
		else
		{
			// With no evolved card, every stat range, rarity, skill id and cost comes from the
			// base card's master row. If that row is missing, none of these fields are assigned.
			Torrenia.Fc.Master.CardMasterData cardMasterData = Torrenia.Fc.Master.CardMaster.GetMasterByCardId(baseCardId);
			if( cardMasterData != null )
			{
				_cardName 						= cardMasterData.Name;
				_baseAttackTrend 			= cardMasterData.AttackTrend;
				_baseAttackDef 				= cardMasterData.AttackDef;
				_baseAttackMax 				= cardMasterData.AttackMax;
				_baseDefenseTrend 			= cardMasterData.DefenseTrend;
				_baseDefenseDef 			= cardMasterData.DefenseDef;
				_baseDefenseMax 			= cardMasterData.DefenseMax;
				_baseSpeedTrend 			= cardMasterData.SpeedTrend;
				_baseSpeedDef 				= cardMasterData.SpeedDef;
				_baseSpeedMax 				= cardMasterData.SpeedMax;
				
				_baseEvadeTrend 				= cardMasterData.EvadeTrend;
				_baseEvadeDef 				= cardMasterData.EvadeDef;
				_baseEvadeMax 				= cardMasterData.EvadeMax;
				_baseTechniqueTrend 			= cardMasterData.TechniqueTrend;
				_baseTechniqueDef 				= cardMasterData.TechniqueDef;
				_baseTechniqueMax 				= cardMasterData.TechniqueMax;
				// The level-up type and character id are set only in this branch.
				_baseLevelUpType 		= cardMasterData.LevelupType;
				
				_baseRarity 			= cardMasterData.Rarity;
				_baseCharacterId 				= cardMasterData.CharacterId;
				_baseCardSkillId			= cardMasterData.CardSkillId;
				
				// limitnuintの最大値ではない
				_baselimitMax 					= cardMasterData.LimitMaxCount;
				_baseDear 						= cardMasterData.FriendshipMaxPoint;
				_cost = cardMasterData.Cost;
				
				// HP and recovery ranges are set to 0 here, so the HP and recovery blocks in
				// DeSerialize evaluate a parameter built from zero initial, max and trend values.
				_baseHpTrend 			= 0;
				_baseHpDef 				= 0;
				_baseHpMax 				= 0;
				_baseRecoveryTrend 		= 0;
				_baseRecoveryDef 		= 0;
				_baseRecoveryMax 		= 0;
			}
		}
	}
	
	private void setSkillMasterDate()
	{
		// Looked up by the skill id taken from the card master; a null result selects the
		// placeholder texts.
		Dictionary<string, object> jsonObj = CacheMasterDataManager.getSkillMasterByPrimaryKey(_baseCardSkillId);
		if( jsonObj != null )
		{
			_skillName = JsonObject.GetStringForKey( jsonObj, DefsJsonKey.Skill.NAME );
			var joinString			= JsonObject.GetStringForKey ( jsonObj , DefsJsonKey.Skill.EXPLANATION );
			// The explanation is split by substringAtCount with a count of 35. With two or more
			// pieces, the first two fill the two effect lines and any further pieces are not kept.
			var skillMasterData		= Common.StringRelation.substringAtCount( joinString , 35 );
			if( skillMasterData.Count > 1)
			{
				_skillEffect1 = skillMasterData[0];
				_skillEffect2 = skillMasterData[1];
			}
			else
			{
				// With one piece or none, the full explanation goes to the first line, and
				// _skillEffect2 keeps its prior value.
				_skillEffect1 = JsonObject.GetStringForKey( jsonObj, DefsJsonKey.Skill.EXPLANATION );
			}
		}
		else
		{
			//スキル無
			_skillName = DefsStr.Skill.NONE_SKILL_NAME;
			// Both effect lines get the same placeholder text.
			_skillEffect1 = DefsStr.Skill.NONE_SKILL_EXPLANATION;
			_skillEffect2 = DefsStr.Skill.NONE_SKILL_EXPLANATION;
		}
	}
}
