/*
 * Quest list node. create shows the quest name, its serial and a new or cleared marker, keeps the
 * stage list, and wires the button to run the model's named actions with this node. Actions
 * receive the node itself, whose public _stageList holds the model's stage list. createNone hides
 * unused slots.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;

public class CreateQuestNode : NodeObject
{
	//クエスト名
	[SerializeField]
	private Text _objQuestNameSerial;

	//クエスト名
	[SerializeField]
	private Text _objQuestName;

	//新規
	[SerializeField]
	private Image _objNewImage;

	//クリア
	[SerializeField]
	private Image _objClearImage;

	//クエストを押すエリア
	[SerializeField]
	private Button _button;

	//NodeObject
	[SerializeField]
	private GameObject _nodeObject;

	//アクションリスト
	private List<UnityEngine.Events.UnityAction<object>> _actionList = new List<UnityEngine.Events.UnityAction<object>> ();

	//ステージまで行くための受け皿
	public List<object> _stageList;

	/// <summary>
	/// NodeObjectデータ作成時の処理
	/// </summary>
	/// <param name="obj">ノード内のデータモデル.</param>
	/// <param name="callBackList">モデルに追加する「クエストクリックしたときのアクション」リスト.</param>
	public override void create (System.Object obj, List<UnityEngine.Events.UnityAction<object>> actionList)
	{
		CreateQuestNodeModel model = obj as CreateQuestNodeModel;

		_objQuestName.text = model._questName;
		_objQuestNameSerial.text = model._questNameSerial;

		// Status 0 shows the new marker, 1 shows neither, and 2 shows the clear marker. Any other
		// value leaves both images as they were.
		switch (model._status) {
		case 0:
			_objNewImage.enabled = true;
			_objClearImage.enabled = false;
			break;
		
		case 1:
			_objNewImage.enabled = false;
			_objClearImage.enabled = false;
				
			break;
		case 2:
			_objNewImage.enabled = false;
			_objClearImage.enabled = true;
			break;
		}

		// The field refers to the model's own list; it is not a copy.
		_stageList = model._stageList;
		
		if ((model._actionNameList != null)) {
			// モデルのアクションリストを読み込み、指定されたアクション名と一致するアクションをリストへ格納
			foreach (string actionName in model._actionNameList) {
				foreach (UnityEngine.Events.UnityAction<object> action in actionList) {
					// Only the first delegate whose method name matches is kept for each name, and
					// unmatched names are skipped.
					if (actionName == action.Method.Name.ToString ()) {
						_actionList.Add (action);
						break;
					}
				}
			}
		}

		//クリックイベントの生成
		Button.ButtonClickedEvent m_ClickEvent = new Button.ButtonClickedEvent ();
                
		//イベントのリスナーを登録
		m_ClickEvent.AddListener (this.clickEvent);
                
		// The fresh event replaces any listeners the button already had.
		_button.onClick = m_ClickEvent;
	}

	/// <summary>
	/// ノードがリストのデータ以上になったときのノード生成処理
	/// </summary>
	public override void createNone ()
	{
		_nodeObject.SetActive (false);
	}

	#region クリック処理

	// クリックイベント
	private void clickEvent ()
	{
		//リストに登録されたアクションを実行する
		foreach (UnityEngine.Events.UnityAction<object> action in _actionList) {
			action (this);
		}
	}

	#endregion
}
