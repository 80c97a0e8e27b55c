/*
 * Fills the status tab from a card detail model. It looks up the leader and unit skills in the
 * cached skill master and computes five parameters for the card's level. Attack, defense and speed
 * are shown as numbers, while technique and evade are shown as letter grades. Placeholder texts
 * are used when a skill id finds no master row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Torrenia.Fc.Card;

public class CardStatusView : MonoBehaviour {
	[ SerializeField ] Text _name;
	[ SerializeField ] Text _level;
	[ SerializeField ] Text _attack;
	[ SerializeField ] Text _defense;
	[ SerializeField ] Text _speed;
	[ SerializeField ] Text _cost;
	[ SerializeField ] Text _technique;
	[ SerializeField ] Text _evade;
	[ SerializeField ] Text _dearDegree;
	[ SerializeField ] Text _nowCharacterMaxLevel;
	[ SerializeField ] Text _leaderSkillName;
	[ SerializeField ] Text _leaderSkillEffect;
	[ SerializeField ] Text _unitSkillName;
	[ SerializeField ] Text _unitSkillLevel;
	[ SerializeField ] Text _unitSkillEffect;

	/// <summary>
	/// Skill master rows for the last model shown; each is checked for null before its texts are
	/// read.
	/// </summary>
	Dictionary <string, object> _leaderSkill;
	Dictionary <string, object> _cardSkill;

	public void SetData( UserCardDetailModel model ) {
		_leaderSkill = CacheMasterDataManager.getSkillMasterByPrimaryKey( model._leaderSkillId );
		_cardSkill   = CacheMasterDataManager.getSkillMasterByPrimaryKey( model._cardSkillId );

		// The growth curve uses the level cap at full limit break, not the card's current count,
		// so one curve is used whatever the limit break.
		int cardMaxLevel = CardLevel.getCardMaxLevel( model._rarity, Defs.CARD_LIMITBREAK_MAX_COUNT );

		CardMasterModel.CardParameter attackParam = new CardMasterModel.CardParameter( model._attackDefault, model._attackMax, CardTrend.getTrend( model._attackTrend ) );
		// Each parameter combines its default, maximum and trend with the current level, and with
		// that stat's rising value times its added count; calculateParameter does the arithmetic.
		int calcAttack = CardMasterModel.calculateParameter (attackParam, cardMaxLevel, model._level, Defs.ADD_ATTACK_RISING_VALUE, model._addAttackCount);
		
		CardMasterModel.CardParameter defenseParam = new CardMasterModel.CardParameter( model._defenseDefault, model._defenseMax, CardTrend.getTrend( model._defenseTrend ) );
		int calcDefense = CardMasterModel.calculateParameter (defenseParam, cardMaxLevel, model._level, Defs.ADD_DEFENSE_RISING_VALUE, model._addDefenseCount);
		
		CardMasterModel.CardParameter speedParam = new CardMasterModel.CardParameter( model._speedDefault, model._speedMax, CardTrend.getTrend( model._speedTrend ) );
		int calcSpeed = CardMasterModel.calculateParameter (speedParam, cardMaxLevel, model._level, Defs.ADD_SPEED_RISING_VALUE, model._addSpeedCount);
		
		CardMasterModel.CardParameter evadeParam = new CardMasterModel.CardParameter( model._evadeDefault, model._evadeMax, CardTrend.getTrend( model._evadeTrend ) );
		int calcEvade = CardMasterModel.calculateParameter (evadeParam, cardMaxLevel, model._level, Defs.ADD_EVADE_RISING_VALUE, model._addEvadeCount);
		
		CardMasterModel.CardParameter techniqueParam = new CardMasterModel.CardParameter( model._techniqueDefault, model._techniqueMax, CardTrend.getTrend( model._techniqueTrend ) );
		int calcTechnique = CardMasterModel.calculateParameter (techniqueParam, cardMaxLevel, model._level, Defs.ADD_TECHNIQUE_RISING_VALUE, model._addTechniqueCount);
		
		_name.text = model._cardName;
		_level.text = "Lv." + model._level.ToString();
		_speed.text = calcSpeed.ToString();
		_attack.text = calcAttack.ToString();
		_defense.text = calcDefense.ToString();
		// Technique and evade are turned into letters by getParamAlphabet instead of being shown
		// as numbers.
		_technique.text = CreateThumbnailNodeController.getParamAlphabet( calcTechnique );
		_evade.text = CreateThumbnailNodeController.getParamAlphabet( calcEvade );
		// Shown as current over maximum, for example "40/100".
		_dearDegree.text = model._friendshipPoint.ToString() + "/" + model._friendshipMaxPt.ToString();
		_cost.text = model._cost.ToString();
		// Unlike the curve above, this cap uses the current limit break count, so a card at level
		// 30 might read "30/50".
		_nowCharacterMaxLevel.text = model._level.ToString() + "/" + CardLevel.getCardMaxLevel( model._rarity, model._limit_break_cnt ).ToString(); 
		
		if( _leaderSkill != null ) {
			_leaderSkillName.text = JsonObject.GetStringForKey( _leaderSkill, DefsJsonKey.Skill.NAME );
			_leaderSkillEffect.text = JsonObject.GetStringForKey( _leaderSkill, DefsJsonKey.Skill.EXPLANATION );
		} else {
			_leaderSkillName.text = DefsStr.Skill.NONE_SKILL_NAME;
			_leaderSkillEffect.text = DefsStr.Skill.NONE_SKILL_EXPLANATION;
		}

		if( _cardSkill != null ) {
			_unitSkillName.text = JsonObject.GetStringForKey( _cardSkill, DefsJsonKey.Skill.NAME );
			// The skill level label is shown only when a unit skill row exists.
			_unitSkillLevel.text = "Lv." + model._skillLevel.ToString();
			_unitSkillLevel.enabled = true;
			_unitSkillEffect.text = JsonObject.GetStringForKey( _cardSkill, DefsJsonKey.Skill.EXPLANATION );
		} else {
			_unitSkillName.text = DefsStr.Skill.NONE_SKILL_NAME;
			_unitSkillEffect.text = DefsStr.Skill.NONE_SKILL_EXPLANATION;
			// The skill level label is hidden for cards without a skill and shown again for cards
			// that have one.
			_unitSkillLevel.enabled = false;
		}
	}

}
