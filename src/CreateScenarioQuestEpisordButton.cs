/*
 * Sets up an episode button for a story. create shows the subject and stage name and keeps the
 * handlers whose method names the model lists. It then replaces the click event so a click runs
 * those handlers with this button. createNone hides the node.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// シナリオ選択画面のストーリーで使うエピソードボタン
/// </summary>
public class CreateScenarioQuestEpisordButton : NodeObject {
	[SerializeField]
	private Text _subject;
	[SerializeField]
	private Text _stageName;
	[SerializeField]
	private Image _newImage;
	[SerializeField]
	private Button _selectButton;
	[SerializeField]
	private GameObject _objNode;

	public CreateScenarioQuestEpisordButtonModel _model {
		get;
		private set;
	}

	private List<UnityAction<object>> _actionList = new List<UnityAction<object>>();

	/// <summary>
	/// 0 shows the new badge, 1 hides it, and other values change nothing.
	/// </summary>
	private int _SetCondition {
		set {
			switch (value) {
				case 0:
					_newImage.enabled = true;
					break;
				case 1:
					_newImage.enabled = false;
					break;
			}
		}
	}

	/// <summary>
	/// シナリオ選択画面に置くボタンを生成する処理
	/// </summary>
	public override void create (object obj, List<UnityAction<object>> actionList) {
		_model = obj as CreateScenarioQuestEpisordButtonModel;
		_subject.text = _model._subject;
		_stageName.text = _model._stageName;

		if (_model._actionNameList != null) {
			foreach (var actionName in _model._actionNameList) {
				foreach (var action in actionList) {
					// The first handler with a matching name wins, and a repeated name adds it
					// twice.
					if (actionName == action.Method.Name.ToString ()) {
						_actionList.Add (action);
						break;
					}
				}
			}
		}
		var button = new Button.ButtonClickedEvent();
		button.AddListener (clickEvent);
		// Replaces earlier click listeners.
		_selectButton.onClick = button;
	}

	/// <summary>
	/// シナリオ選択画面に置くボタンを隠す処理
	/// </summary>
	public override void createNone () {
		_objNode.SetActive (false);
	}

	private void clickEvent () {
		foreach (var action in _actionList) {
			action (this);
		}
	}
}
