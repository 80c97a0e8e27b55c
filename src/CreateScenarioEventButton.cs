/*
 * Sets up an event banner button. create starts a texture load as a coroutine, and only in its
 * callback sets the sprite, picks the handlers named by the model and installs the click event.
 * Until that callback runs, the button keeps whatever click event it had.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// シナリオの舞台を作る画面でイベントボタンの設定をするクラス
/// </summary>
public class CreateScenarioEventButton : NodeObject {
	[SerializeField]
	private Button _selectButton;
	[SerializeField]
	private Image _image;
	[SerializeField]
	private GameObject _objNode;

	public CreateScenarioEventButtonModel _model {
		get;
		private set;
	}

	private List<UnityAction<object>> _actionList = new List<UnityAction<object>>();

	/// <summary>
	/// シナリオ選択画面に置くボタンを生成する処理
	/// </summary>
	public override void create (object obj, List<UnityAction<object>> actionList) {
		_model = obj as CreateScenarioEventButtonModel;
		// Coroutines only start on an active object, so the load begins only if this node is
		// active.
		loadTexture (_model._imagePath, (texture) => {
			_image.sprite = ResourceManager.getSprite(_model._imagePath);
			if (_model._actionNameList != null) {
				foreach (var actionName in _model._actionNameList) {
					foreach (var action in actionList) {
						// Handlers are matched by method name with the first match winning, and a
						// repeated name adds its handler twice.
						if (actionName == action.Method.Name.ToString ()) {
							_actionList.Add (action);
							break;
						}
					}
				}
			}
			var button = new Button.ButtonClickedEvent();
			button.AddListener (clickEvent);
			_selectButton.onClick = button;
		});
	}

	/// <summary>
	/// 画像のロードをします
	/// </summary>
	private void loadTexture(string path, System.Action<Texture2D> callback ) {
		StartCoroutine(ResourceManager.loadTexture(path, callback));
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
