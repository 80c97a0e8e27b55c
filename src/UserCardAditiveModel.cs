/*
 * Bundles a user's card record with its card and character master rows and a sort type for
 * listing. It is filled by SetModels and SetSortType; DeSerialize reads nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserCardAditiveModel : Model
{
	public UserCardAditiveModel()
	{
	}

	public UserCardModel _userCardModel{ get; private set; }
	public CharaMasterModel _charaMasterModel{ get; private set; }
	public CardMasterModel _cardMasterModel{ get; private set; }
	public CardSortType _sortType{ get; private set; }

	public void SetModels(UserCardModel userModel, CharaMasterModel charaModel, CardMasterModel cardModel)
	{
		this._userCardModel = userModel;
		this._charaMasterModel = charaModel;
		this._cardMasterModel = cardModel;
	}

	public int UserCardId()
	{
		return this._userCardModel._user_card_id;
	}

	public override void DeSerialize(Dictionary<string, object> item)
	{
	}

	public override Dictionary<string, object> Serialize()
	{
		return null;
	}

	public void SetSortType(CardSortType type)
	{
		this._sortType = type;
	}

	public bool isCardLimitBreack(){
		// True only when the card's _limitMaxCnt is positive and the user's _limitBreakCnt is
		// below it. For example, max 4 with count 2 is true, count 4 is false, and max 0 is always
		// false. It needs both models set.
		return _cardMasterModel._limitMaxCnt <= 0 || _userCardModel._limitBreakCnt >= _cardMasterModel._limitMaxCnt ? false : true;
	}
}
