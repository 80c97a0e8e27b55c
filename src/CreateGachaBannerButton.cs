/*
 * Gacha banner button node. create copies the gacha group id, sprite and next scene from a
 * CreateGachaBannerButtonModel. It then stores every caller action whose method name appears in
 * the model's name list. The public clickEvent, which is not wired to any button here, runs each
 * stored action with this node. createNone makes the image fully transparent and disables the
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CreateGachaBannerButton : NodeObject
{
	[SerializeField] private Image _bgImage;
	[SerializeField] private Button _objButton;

	// 押したときへ処理へのイベントリスト
	private List<UnityEngine.Events.UnityAction<object>> _actionList =
		new List<UnityEngine.Events.UnityAction<object>>();

	// プロパティ
	public int _gachaGroupId { get; private set; }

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
		// obj must be a CreateGachaBannerButtonModel; otherwise the cast gives null and the next
		// line throws.
		CreateGachaBannerButtonModel createGachaBannerButtonModel = obj as CreateGachaBannerButtonModel;

		_gachaGroupId = createGachaBannerButtonModel._gachaGroupId;
		_bgImage.sprite = createGachaBannerButtonModel._sprite;
		_nextScene = createGachaBannerButtonModel._nextScene;

		// _actionList is not cleared here, so each create call appends its matches to those
		// already stored.
		if (createGachaBannerButtonModel._actionNameList != null)
		{
			// アクション群を探す
			foreach (string aName in createGachaBannerButtonModel._actionNameList)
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
	}

	/// <summary>
	/// ノードをセットアップする（空
	/// </summary>
	public override void createNone()
	{
		// Zero alpha hides the image while the node keeps its place in the layout.
		_bgImage.color = new Color(0, 0, 0, 0);
		_objButton.enabled = false;
	}

	// クリックイベント
	public void clickEvent()
	{
		// アクションリストへ結び付ける
		foreach (UnityEngine.Events.UnityAction<object> action in _actionList)
		{
			// Handlers receive this node and can read _gachaGroupId and _nextScene from it.
			action(this);
		}
	}
}
