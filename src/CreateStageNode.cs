/*
 * Fills a stage list entry from a CreateStageNodeModel: the serial, the name, the stamina cost,
 * and a NEW or CLEAR badge chosen by status. create keeps the model in _model so that callbacks,
 * which receive this node on a click, can read the stage data. createNone hides the whole entry
 * instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CreateStageNode : NodeObject
{
	/// <summary>
	/// スタミナ接頭
	/// </summary>
	private const string STAMINA_TEXT = "スタミナ:";
	
	/// <summary>
	/// ボタン
	/// </summary>
	[SerializeField]
	private Button _button;
	
	/// <summary>
	/// ステージ名接尾記号
	/// </summary>
	[SerializeField]
	private Text _objStageNameSerial;
	
	/// <summary>
	/// ステージの名称
	/// </summary>
	[SerializeField]
	private Text _objStageName;
	
	/// <summary>
	/// 消費するスタミナ
	/// </summary>
	[SerializeField]
	private Text _objUseStamina;
	
	#region	ステータスによるステージ見た目
	/// <summary>
	/// ステータスのNEW
	/// </summary>
	[SerializeField]
	private Image _objNewImage;
	
	/// <summary>
	/// ステータスのクリア
	/// </summary>
	[SerializeField]
	private Image _objClearImage;
	#endregion
	[SerializeField]
	private GameObject _nodeObject;
	
	/// <summary>
	/// モデルの取得
	/// </summary>
	/// <value>The model.</value>
	public CreateStageNodeModel _model { get; private set; }
	
	/// <summary>
	/// コールバックオブジェクトのリスト
	/// </summary>
	/// <value>The action list.</value>
	private List<UnityAction<System.Object>> _actionList = new List<UnityAction<object>>();


	/// <summary>
	/// If obj is not a CreateStageNodeModel, the as cast gives null and the first field access
	/// throws.
	/// </summary>
	public override void create (System.Object obj, List<UnityAction<System.Object>> actionList)
	{
		_model = obj as CreateStageNodeModel;
		
		//小クエスト名のセット
		_objStageNameSerial.text = _model._stageNameSerial;
		
		//クエスト名のセット
		_objStageName.text = _model._stageName;
		
		//消費スタミナ値のセット
		_objUseStamina.text = STAMINA_TEXT + _model._stamina;
		
		//ステータスごと
		switch (_model._status) {
		// NEW shows only the new badge, OPEN shows neither badge, and CLEAR shows only the clear
		// badge.
		case (int)QuestConstants.NewFlgType.NEW:
			_objNewImage.enabled = true;
			_objClearImage.enabled = false;
			break;
		case (int)QuestConstants.NewFlgType.OPEN:
			_objNewImage.enabled = false;
			_objClearImage.enabled = false;
			break;
		case (int)QuestConstants.NewFlgType.CLEAR:
			_objNewImage.enabled = false;
			_objClearImage.enabled = true;
			break;
		// Any other status value leaves both badges as they already were, for example as set in
		// the prefab.
		default:
			break;
		}
		
		if (_model._actionNameList != null) {
			foreach (var actionName in _model._actionNameList) {
				foreach (var action in actionList) {
					// Each name takes the first callback whose method name matches, and a
					// duplicate name adds that callback twice.
					if (actionName == action.Method.Name.ToString ()) {
						_actionList.Add (action);
						break;
					}
				}
			}
		}
		
		//ボタンイベントリスナーへの登録
		UnityEngine.UI.Button.ButtonClickedEvent buttonClickEvent = new UnityEngine.UI.Button.ButtonClickedEvent ();
		buttonClickEvent.AddListener (clickEvent);
		// Assigning a fresh event replaces onClick. This drops every listener set earlier,
		// including ones from the Inspector, so clickEvent is the only handler left.
		_button.onClick = buttonClickEvent;
	}
	
	public override void createNone ()
	{
		_nodeObject.SetActive (false);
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
