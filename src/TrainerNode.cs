/*
 * Keeps the callback list passed to create and sends short presses to entry 0 and long presses to
 * entry 1, passing itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TrainerNode : NodeObject
{
	[SerializeField] private Image _objIconImage;

	[SerializeField] private GameObject _cellObj;

	private List<UnityAction<object>> _callBackList;

	public override void create(object obj , List<UnityAction<object>> callBackList)
	{
		_callBackList = callBackList;
	}

	public override void createNone()
	{
		// Hides the icon for an empty node.
		_objIconImage.gameObject.SetActive( false );
	}


	// クリック時・長押し時の処理
	public void OnLongPressed()
	{
		// Needs at least two callbacks from create; with fewer, a long press throws.
		_callBackList[1].Invoke( this );
	}

	public void OnShortPressed()
	{
		_callBackList[0].Invoke( this );
	}
}
