/*
 * Displays one card as an icon from a sprite atlas, with a caption that follows the current sort
 * type. Presses are forwarded to two callbacks. Short presses also flip the icon's toggle. A count
 * shared through CompoBaseCardView caps selections at 10, and a shared flag lets one icon clear
 * every toggle in the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CardIconBase : NodeObject
{
	// [0]:単発押し
	// [1]:長押し
	protected List<UnityAction<object>> _callBackList;

	[SerializeField] protected Image _objIconImage;
	[SerializeField] protected Text _numText;
	[SerializeField] protected Toggle _toggle;
	
	// インスタンス化したUserCardModelを格納
	public UserCardAditiveModel _model
	{
		get;
		protected set;
	}

	public override void create(object obj, List<UnityAction<object>> callBackList)
	{
		_callBackList	= callBackList;
		_model 			= obj as UserCardAditiveModel;

		Sprite[] _allSprites;
		// The atlas is chosen by card id range: up to 49, 50 to 98, 99 to 147, then everything
		// above.
		if(_model._cardMasterModel._card_id <= 49){
			_allSprites	= Resources.LoadAll<Sprite>( "Atlas/CharaIconAtlas001" );
		}
		else if(_model._userCardModel._card_id <= 98){
			_allSprites	= Resources.LoadAll<Sprite>( "Atlas/CharaIconAtlas002" );
		}
		else if(_model._userCardModel._card_id <= 147){
			_allSprites	= Resources.LoadAll<Sprite>( "Atlas/CharaIconAtlas003" );
		}
		else{
			_allSprites	= Resources.LoadAll<Sprite>( "Atlas/CharaIconAtlas004" );
		}

		// Sprite names are the card id padded to four digits. For example, id 7 looks for "0007",
		// and if no match exists the sprite becomes null.
		_objIconImage.sprite	= Array.Find<Sprite>(
			_allSprites,
				sprite => sprite.name.Equals(_model._userCardModel._card_id.ToString().PadLeft(4, '0'))
		);
		_numText.text					= ParamText();
	}

	public override void createNone()
	{
		_objIconImage.gameObject.SetActive(false);
	}

	protected string ParamText()
	{
		// Builds the caption for the active sort. TOTAL adds max speed and max attack, so 120 and
		// 300 give 420.
		switch(_model._sortType)
		{
		case CardSortType.ATTACK:	// 攻撃力
			return  DefsStr.CardIconText.ATTACK + _model._cardMasterModel._attack_max.ToString();
			
		case CardSortType.ATTRIBUTE:	// 属性順
			return DefsStr.CardIconText.ATTRIBUTE;
			
		case CardSortType.CLOSENESS:	// 親密度
			return DefsStr.CardIconText.CLOSENESS;
			
		case CardSortType.GETTIME:	// 入手順
			return string.Empty;

		case CardSortType.LEVEL:	// レベル
			return DefsStr.CardIconText.LEVEL + _model._userCardModel._level.ToString();
			
		case CardSortType.RARE:	// レアリティ
			return DefsStr.CardIconText.RARE + _model._cardMasterModel._rarity.ToString();
			
		case CardSortType.SPEED:	// すばやさ
			return DefsStr.CardIconText.SPEED + _model._cardMasterModel._speed_max.ToString();

		case CardSortType.TOTAL:	// ステータス合計
			int total = _model._cardMasterModel._speed_max + _model._cardMasterModel._attack_max;
			return DefsStr.CardIconText.TOTAL + total.ToString();
		default:
			return string.Empty;
		}		
	}

	/// <summary>
	/// ロングプレス
	/// </summary>
	public void OnLongPressed()
	{
		_callBackList[1](this);
	}


	/// <summary>
	/// クリック
	/// </summary>
	public void OnShortPressed()
	{
		// Below 10 selections any press toggles. At exactly 10, only a press that turns an active
		// toggle off is accepted.
		if(CompoBaseCardView._toggleCount < 10)
		{
			ChangeToggle();
			_callBackList[0](this);
		}
		else if(CompoBaseCardView._toggleCount == 10 && _toggle.isOn)
		{
			_toggle.isOn	= false;
			CompoBaseCardView._toggleCount--;
			_callBackList[0](this);
		}
	}

	public void ChangeToggle()
	{
		if(_toggle != null)
		{
			_toggle.isOn	= !_toggle.isOn;

			if(_toggle.isOn)
			{
				// Keeps the shared count equal to the number of toggles that are on.
				CompoBaseCardView._toggleCount++;
			}
			else if(!_toggle.isOn)
			{
				CompoBaseCardView._toggleCount--;
			}
		}
	}

	public void ClearToggle()
	{
	}
	private void Update()
	{
		// When the shared flag is raised, the first active icon to update clears every toggle,
		// resets the count and lowers the flag. Other icons then skip this step.
		if(CompoBaseCardView._toggleFlg && _toggle.isOn)
		{
			foreach(CardIconBase icon in FindObjectsOfType<CardIconBase>())
			{
				if(icon._toggle != null)
				{
					icon._toggle.isOn	= false;
				}
			}
			CompoBaseCardView._toggleCount	= 0;
			CompoBaseCardView._toggleFlg	= false;
		}
	}
}
