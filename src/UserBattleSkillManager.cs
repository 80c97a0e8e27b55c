/*
 * Applies skills during battle by deciding which cards receive each action's effect. executeSkill
 * walks a skill's actions for one execute timing and picks a calculation using the acting card's
 * skill level. It then splits the calculation's _direction into a side and a grantee kind.
 * grantSkill routes to the single-card path or to the list-based helpers, which call
 * setActiveSkill on each chosen card. The list helpers and lossEffect read the battle model given
 * to setModel, so it must be set before they run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UserBattleSkillManager
{
	
	/// <summary>
	/// Tens part of a calculation's _direction: which side receives the effect, relative to the
	/// acting card.
	/// </summary>
	enum GrantDirectionType
	{
		Self = 10,
		Opponent = 20,
	}
	
	/// <summary>
	/// Ones digit of _direction: a single card, the cards of one character, side members except one
	/// card, or every side member.
	/// </summary>
	enum GranteesType
	{
		Only = 0,
		Chara = 1,
		Other = 2,
		All = 3,
	}
	
	/// <summary>
	/// Which of the two cards passed to executeSkill is using the skill; it also flips which card
	/// list counts as its own side.
	/// </summary>
	public enum PractitionerType
	{
		Self = 0,
		Opponent = 1,
	}
	
	/// <summary>
	/// Source of the player and enemy card lists; replaced by setModel.
	/// </summary>
	private UserBattleAnimModel _model = new UserBattleAnimModel();
	
	public UserBattleSkillManager() {
		
	}
	
	public void setModel( UserBattleAnimModel model ) {
		_model = model;
	}
	public void executeSkill (PractitionerType practitioner, UserBattleAnimCardModel self, UserBattleAnimCardModel opponent, DefsSkill.ExecuteTimingType executeTiming, UserBattleSkillModel skill) {

		List<UserBattleSkillActionModel> actionList = skill._skillActionMasterList;
		foreach (UserBattleSkillActionModel action in actionList) {
			if (action._executeTiming != (int)executeTiming)
			{
				continue;
			}
			UserBattleSkillCalculateModel calcModel;

			if ( practitioner == PractitionerType.Self ) {
				// The acting card's skill level weights the random choice of calculation.
				calcModel = action.getSkillCalculateModel( skill._levelMax, self._data.getStatus(CardStatus.SkillLevel));
			} else {
				calcModel = action.getSkillCalculateModel( skill._levelMax, opponent._data.getStatus(CardStatus.SkillLevel));
			}

			// For _direction 23 the tens part is 20 (Opponent) and the ones digit is 3 (All); any
			// tens value other than 10 takes the opponent branch in grantSkill.
			GrantDirectionType directionType = (GrantDirectionType)(calcModel._direction - ( calcModel._direction % 10 ) );
			GranteesType granteesType = (GranteesType)(calcModel._direction % 10);
			grantSkill ( practitioner, action, calcModel, self, opponent, directionType, granteesType, skill );
		}
	}

	/// <summary>
	/// Same flow as the overload above, with the player card always passed as self and the enemy
	/// card as opponent.
	/// </summary>
	public void executeSkill ( PractitionerType practitioner, UserBattleFlyingCircusModel model, DefsSkill.ExecuteTimingType executeTiming, UserBattleSkillModel skill) {
		
		List<UserBattleSkillActionModel> actionList = skill._skillActionMasterList;
		foreach (UserBattleSkillActionModel action in actionList) {
			if (action._executeTiming != (int)executeTiming)
			{
				continue;
			}
			UserBattleSkillCalculateModel calcModel;
			
			if ( practitioner == PractitionerType.Self ) {
				calcModel = action.getSkillCalculateModel( skill._levelMax, model._playerModel._data.getStatus(CardStatus.SkillLevel));
			} else {
				calcModel = action.getSkillCalculateModel( skill._levelMax, model._enemyModel._data.getStatus(CardStatus.SkillLevel));
			}
			
			GrantDirectionType directionType = (GrantDirectionType)(calcModel._direction - ( calcModel._direction % 10 ) );
			GranteesType granteesType = (GranteesType)(calcModel._direction % 10);
			grantSkill ( practitioner, action, calcModel, model._playerModel, model._enemyModel, directionType, granteesType, skill );
		}
	}

	/// <summary>
	/// Every card on both sides is asked to drop effects lost at this timing.
	/// </summary>
	public void lossEffect(DefsSkill.LossEffectTimingType lossEffectTimingType) {
		foreach (UserBattleAnimCardModel tmpModel in _model._playerCardModelList) {
			tmpModel.lossSkillEffect( lossEffectTimingType );
		}
		foreach (UserBattleAnimCardModel tmpModel in _model._enemyCardModelList) {
			tmpModel.lossSkillEffect( lossEffectTimingType );
		}
	}

	private void grantSkill ( PractitionerType practitioner, UserBattleSkillActionModel action, UserBattleSkillCalculateModel model, UserBattleAnimCardModel self, UserBattleAnimCardModel opponent, GrantDirectionType directionType, GranteesType granteesType, UserBattleSkillModel skill ) {
		// user is the acting card and target is the other one; every grant below uses user's skill
		// level, even when the effect lands on target.
		UserBattleAnimCardModel user = ( practitioner == PractitionerType.Self ) ? self : opponent;
		UserBattleAnimCardModel target = ( practitioner == PractitionerType.Self ) ? opponent : self;
		if ( directionType == GrantDirectionType.Self ) {
			// In the self direction, Only grants just to the acting card; grantee values outside 0
			// to 3 match no case and grant nothing.
			if ( granteesType == GranteesType.Only ) {
				user.setActiveSkill( action, model, skill, user._data.getStatus(CardStatus.SkillLevel) );
				return;
			}
			
			switch ( granteesType ) {
			case GranteesType.Chara:
				grantSkillChara( practitioner, action, model, user, directionType, skill );
				break;
			case GranteesType.Other:
				// In the self direction the acting card is the one left out; in the opponent
				// direction below, the opponent card is.
				grantSkillOther( practitioner, action, model, user, user, directionType, skill );
				break;
			case GranteesType.All:
				grantSkillAll( practitioner, action, model, user, directionType, skill );
				break;
			}
		} else {
			if ( granteesType == GranteesType.Only ) {
				target.setActiveSkill( action, model, skill, user._data.getStatus(CardStatus.SkillLevel) );
				return;
			}
			
			switch ( granteesType ) {
			case GranteesType.Chara:
				grantSkillChara( practitioner, action, model, user, directionType, skill );
				break;
			case GranteesType.Other:
				grantSkillOther( practitioner, action, model, target, user, directionType, skill );
				break;
			case GranteesType.All:
				grantSkillAll( practitioner, action, model, user, directionType, skill );
				break;
			}
		}
	}

	/// <summary>
	/// Grants to every card on the chosen side whose character id equals the calculation's
	/// _directionCharaId; several cards of one character all receive it.
	/// </summary>
	private void grantSkillChara( PractitionerType practitioner, UserBattleSkillActionModel action, UserBattleSkillCalculateModel model, UserBattleAnimCardModel self, GrantDirectionType directionType, UserBattleSkillModel skill ) {
		List<UserBattleAnimCardModel> cardList = new List<UserBattleAnimCardModel>();

		// The own side is the player list when the practitioner is Self and the enemy list when it
		// is Opponent; the opponent direction picks the other list.
		if ( practitioner == PractitionerType.Self ) {
			cardList = ( directionType == GrantDirectionType.Self ) ? _model._playerCardModelList : _model._enemyCardModelList;
		} else {
			cardList = ( directionType == GrantDirectionType.Self ) ? _model._enemyCardModelList : _model._playerCardModelList;
		}
		foreach (UserBattleAnimCardModel tmpModel in cardList) {
			if ( model._directionCharaId == tmpModel._data.getId(CardStatusId.CharacterId) ) {
				tmpModel.setActiveSkill( action, model, skill, self._data.getStatus(CardStatus.SkillLevel) );
			} 
		}
	}
	
	private void grantSkillOther( PractitionerType practitioner, UserBattleSkillActionModel action, UserBattleSkillCalculateModel skillModel, UserBattleAnimCardModel model, UserBattleAnimCardModel self, GrantDirectionType directionType, UserBattleSkillModel skill ) {
		List<UserBattleAnimCardModel> cardList = new List<UserBattleAnimCardModel>();
		
		if ( practitioner == PractitionerType.Self ) {
			cardList = ( directionType == GrantDirectionType.Self ) ? _model._playerCardModelList : _model._enemyCardModelList;
		} else {
			cardList = ( directionType == GrantDirectionType.Self ) ? _model._enemyCardModelList : _model._playerCardModelList;
		}
		foreach (UserBattleAnimCardModel tmpModel in cardList) {
			// The card whose user card id matches the excluded card is skipped; the others qualify
			// if the calculation has no element or if its element equals the card's.
			if ( model._data.getId(CardStatusId.UserCardId) == tmpModel._data.getId(CardStatusId.UserCardId) ) {
			} else if ( CardElement.getElementType(skillModel._element) == CardElement.Element.None ) {
				tmpModel.setActiveSkill( action, skillModel, skill, self._data.getStatus(CardStatus.SkillLevel) );
			} else if ( skillModel._element == tmpModel._data.getStatus(CardStatus.Element) ) {
				tmpModel.setActiveSkill( action, skillModel, skill, self._data.getStatus(CardStatus.SkillLevel) );
			}
		}
	}
	
	private void grantSkillAll( PractitionerType practitioner, UserBattleSkillActionModel action, UserBattleSkillCalculateModel skillModel, UserBattleAnimCardModel self, GrantDirectionType directionType, UserBattleSkillModel skill ) {
		List<UserBattleAnimCardModel> cardList = new List<UserBattleAnimCardModel>();
		
		if ( practitioner == PractitionerType.Self ) {
			cardList = ( directionType == GrantDirectionType.Self ) ? _model._playerCardModelList : _model._enemyCardModelList;
		} else {
			cardList = ( directionType == GrantDirectionType.Self ) ? _model._enemyCardModelList : _model._playerCardModelList;
		}
		foreach (UserBattleAnimCardModel tmpModel in cardList) {
			// Like grantSkillOther without the exclusion: a calculation with no element reaches
			// every card on the side, otherwise only cards of that element.
			if ( CardElement.getElementType(skillModel._element) == CardElement.Element.None ) {
				tmpModel.setActiveSkill( action, skillModel, skill, self._data.getStatus(CardStatus.SkillLevel) );
			} else if ( skillModel._element == tmpModel._data.getStatus(CardStatus.Element) ) {
				tmpModel.setActiveSkill( action, skillModel, skill, self._data.getStatus(CardStatus.SkillLevel) );
			}
		}
	}
}
