/*
 * Picks a card book icon image: obtained cards show the icon_a sprite from the character icon
 * atlas, and others show menu_help from the menu atlas. Both atlases are loaded from Resources and
 * searched by sprite name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CardBookIcon : CardIconBase
{
	public override void create (object obj , List<UnityEngine.Events.UnityAction<object>> callBackList)
	{
		_callBackList = callBackList;
		// The as cast yields null for a non-CardBookModel object, and reading _isGet then fails.
		_cardbookModel = obj as CardBookModel;

		if ( _cardbookModel._isGet ) 
		{
			Sprite[] sprites = Resources.LoadAll<Sprite>("Atlas/CharaIconAtlas");
			_objIconImage.sprite = Array.Find<Sprite>(sprites, (sprite) =>
			{
				return sprite.name.Equals("icon_a");
			});
		}
		else
		{
			Sprite[] sprites = Resources.LoadAll<Sprite>("Atlas/menuAtlas");
			_objIconImage.sprite = Array.Find<Sprite>(sprites, (sprite) =>
			{
				return sprite.name.Equals("menu_help");
			});
		}
	}
	public CardBookModel _cardbookModel{ get;private set;}

}
