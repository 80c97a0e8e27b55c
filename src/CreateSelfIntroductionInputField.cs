/*
 * Stores the text of an input field when editing ends, then calls the callbacks the model named,
 * in order. _text is set before the callbacks run, so any callback that receives this node can
 * read the new text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CreateSelfIntroductionInputField : NodeObject
{
	[SerializeField] private InputField _objInputField;
	[SerializeField] private Text _objInputFieldText;
	[SerializeField] private GameObject _objNode;

	public string _text { get; private set; }
	
	private List<UnityAction<object>> _actionList = new List<UnityAction<object>>();

	/// <summary>
	/// Each name in the model picks the first callback whose method name equals it. Names with no
	/// match are skipped, and a name listed twice adds that callback twice.
	/// </summary>
	public override void create (System.Object obj, List<UnityAction<object>> actionList)
	{
		CreateSelfIntroductionInputFieldModel model = obj as CreateSelfIntroductionInputFieldModel;
		
		if (model._actionNameList != null) {
			foreach (var actionName in model._actionNameList) {
				foreach (var action in actionList) {
					if (actionName == action.Method.Name.ToString ()) {
						_actionList.Add (action);
						break;
					}
				}
			}
		}
		
		//OnEndEditイベントリスナーへの登録
		_objInputField.onEndEdit.AddListener (onEndEditEvent);
		
	}
	
	public override void createNone ()
	{
		_objNode.SetActive (false);
	}
	
	private void onEndEditEvent (string changeText)
	{
		_text = changeText;
		foreach (var action in _actionList) {
			action (this);
		}
	}
}
