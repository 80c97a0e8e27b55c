/*
 * Sets up a story chapter button. create shows the chapter label and quest name, and shows the new
 * badge when the model has unread items. It keeps the handlers named by the model and replaces the
 * click event so a click runs them with this button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// シナリオの舞台を作る画面でストーリーボタンの設定をするクラス
/// </summary>
public class CreateScenarioQuestButton : NodeObject {
	[SerializeField]
	private Text _storyName;
	[SerializeField]
	private Text _questName;
	[SerializeField]
	private Button _selectButton;
	[SerializeField]
	private Image _objNewImage;
	[SerializeField]
	private GameObject _objNode;

	public CreateScenarioQuestButtonModel _model {
		get;
		private set;
	}

	private List<UnityAction<object>> _actionList = new List<UnityAction<object>>();

	/// <summary>
	/// シナリオ選択画面に置くボタンを生成する処理
	/// </summary>
	public override void create (object obj, List<UnityAction<object>> actionList) {
		_model = obj as CreateScenarioQuestButtonModel;
		_storyName.text = _model._storyName;
		_questName.text = _model._questName;
		// Any count above zero shows the badge, while zero or a negative count hides it.
		if (_model._unreadCount > 0) {
			_objNewImage.enabled = true;
		} else {
			_objNewImage.enabled = false;
		}
		if (_model._actionNameList != null) {
			foreach (var actionName in _model._actionNameList) {
				foreach (var action in actionList) {
					// The first match per name wins, and a duplicate name adds its handler twice.
					if (actionName == action.Method.Name.ToString ()) {
						_actionList.Add (action);
						break;
					}
				}
			}
		}
		var button = new Button.ButtonClickedEvent();
		button.AddListener (clickEvent);
		// Earlier click listeners are dropped.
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
