/*
 * Shows a button whose label comes from a CreateSortButtonModel. On each click the node passes
 * itself to the callbacks the model named, so a callback can read _sortType. create selects
 * callbacks by method name and adds the click listener. createNone does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CreateSortButtonNode : NodeObject
{
	/// <summary>
	/// テキスト
	/// </summary>
	/// <value>The text.</value>
	[SerializeField]
	Text _text;
	
	/// <summary>
	/// ソートタイプ
	/// </summary>
	/// <value>The type of the sort.</value>
	public ThumbnailSortType _sortType { get; private set; }
	
	/// <summary>
	/// ボタン
	/// </summary>
	[SerializeField]
	Button _objButton;
	
	/// <summary>
	/// コールバックオブジェクトのリスト
	/// </summary>
	/// <value>The action list.</value>
	private List<UnityAction<System.Object>> _actionList = new List<UnityAction<object>>();

	public override void create (object obj, List<UnityAction<object>> actionList)
	{
		CreateSortButtonModel model = obj as CreateSortButtonModel;
		_text.text = model._buttonText;
		_sortType = model._sortType;
		
		if (model._actionNameList != null) {
			foreach (var actionName in model._actionNameList) {
				foreach (var action in actionList) {
					// A name selects the first callback with that method name, and unmatched names
					// are skipped.
					if (actionName == action.Method.Name.ToString ()) {
						_actionList.Add (action);
						break;
					}
				}
			}
		}
		
		// AddListener keeps listeners already on the button, so calling create a second time adds
		// a second click handler.
		_objButton.onClick.AddListener (clickEvent);
		
	}
	
	public override void createNone ()
	{
	}
	
	/// <summary>
	/// クリックイベント
	/// </summary>
	private void clickEvent ()
	{
		foreach (var action in _actionList) {
			action (this);
		}
	}
}
