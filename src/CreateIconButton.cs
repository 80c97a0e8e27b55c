/*
 * Icon button node. create takes a CreateIconButtonModel, sets the label text and next scene, and
 * keeps the caller's actions whose method names the model lists. It then registers the private
 * clickEvent with the ButtonEventController, and clickEvent runs each kept action with this node.
 * createNone does nothing.
 */
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// サブリストボタン
/// </summary>
public class CreateIconButton : NodeObject
{
	[UnityEngine.SerializeField] private UnityEngine.UI.Image _bgImage;
	[UnityEngine.SerializeField] private UnityEngine.UI.Text _buttonText;
	[UnityEngine.SerializeField] private ButtonEventController _button;

	// 押したときへ処理へのイベントリスト
	private List<UnityEngine.Events.UnityAction<object>> _actionList =
		new List<UnityEngine.Events.UnityAction<object>>();

	/// <summary>
	/// プロパティ
	/// 次の遷移するシーン
	/// </summary>
	public SceneManager.Scenes _nextScene { get; private set; }

	/// <summary>
	/// ノードをセットアップする
	/// </summary>
	/// <param name="obj">モデル</param>
	/// <param name="actionList">アクションリスト</param>
	public override void create(object obj, List<UnityEngine.Events.UnityAction<object>> actionList)
	{
		// モデル保存
		CreateIconButtonModel model = obj as CreateIconButtonModel;
		// obj must be a CreateIconButtonModel; any other type gives null here and this access
		// throws.
		_buttonText.text = model._text;
		_nextScene = model._nextScene;

		// A null name list, as the model leaves it when its JSON had no "action" key, stores no
		// actions; the button is still wired below.
		if (model._actionNameList != null)
		{
			// アクション群を探す
			foreach (string aName in model._actionNameList)
			{
				// 控えのアクション群を検索
				foreach (UnityEngine.Events.UnityAction<object> action in actionList)
				{
					// もしあれば
					if (aName == action.Method.Name.ToString())
					{
						// アクションリストへ結び付ける
						_actionList.Add(action);
						break;
					}
				}
			}
		}

		// The controller gets this node's clickEvent, not the stored actions, so actions matched
		// here are the ones run on each tap.
		_button.setAction(clickEvent);
	}

	/// <summary>
	/// ノードをセットアップする（空
	/// </summary>
	public override void createNone()
	{
	}

	/// <summary>
	/// クリックイベント
	/// </summary>
	private void clickEvent()
	{
		// アクションリストへ結び付ける
		foreach (UnityEngine.Events.UnityAction<object> action in _actionList)
		{
			// Each action gets this node, so it can read _nextScene.
			action(this);
		}
	}
}
