/*
 * Shows one ranked player. create builds a thumbnail from the player's card id, user card id, card
 * level and limit-break count, then fills the text fields and reads speed, attack and defense back
 * from that thumbnail. It keeps the actions whose method names the model lists and runs them with
 * this node when the button is clicked. createNone hides the node for unused slots.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;

/*
 * 
 * 
 * サムネイル表示ノード(ランキングデータ)
 * 
 * 
 */
public class CreateCompetitionPlayerNode : NodeObject
{
	//thumbnailView
	[SerializeField]
	private CreateThumbnailOthersPlayerNode _thumbnail;
   
    //アクションリスト
    private List<UnityEngine.Events.UnityAction<object>> _actionList = new List<UnityEngine.Events.UnityAction<object>>();

	[SerializeField]
	private Button _button;

	//level
	[SerializeField]
	private Text _level;

	//speed
	[SerializeField]
	private Text _speed;

	//attack
	[SerializeField]
	private Text _attack;

	//defense
	[SerializeField]
	private Text _defense;

	//playerName
	[SerializeField]
	private Text _name;

	//skillName
	[SerializeField]
	private Text _skillName;

	//skillEffect
	[SerializeField]
	private Text _skillEffect;

	//NodeObject
	[SerializeField]
	private GameObject _nodeObject;

	public int _mid{
		get; private set;
	}

	/// <summary>
	/// NodeObjectのユニットデータ作成時の処理
	/// </summary>
	/// <param name="obj">ノード内のデータモデル.</param>
	/// <param name="callBackList">ユニットアクションのコールバック.</param>
	public override void create (System.Object obj, List<UnityEngine.Events.UnityAction<object>> actionList)
	{
		// obj must be a CreateCompetitionPlayerNodeModel, since every field below is read from
		// _model.
		CreateCompetitionPlayerNodeModel _model = obj as CreateCompetitionPlayerNodeModel;

		// idからサムネイルを作成
		Dictionary<string, object> args = new Dictionary<string, object> (){ { DefsJsonKey.Thumbnail.CARD_ID, _model._cardId },
			{ DefsJsonKey.Thumbnail.USER_CARD_ID, _model._userCardId },
			{ DefsJsonKey.Thumbnail.LEVEL, _model._cardLevel },
			{ DefsJsonKey.Thumbnail.LIMIT_BREAK_COUNT, _model._limitBreakCount } };

		// The card fields are nested under USER_CARD_LIST, the same shape CardSale gives
		// CreateThumbnailNodeModel.DeSerialize.
		Dictionary<string, object> dummyJson = new Dictionary<string, object> () {  //ダミーのjsonを作り、サムネイルのモデルのデシリアライズに渡す
			{ DefsJsonKey.Thumbnail.USER_CARD_LIST, args }
		};
		CreateThumbnailNodeModel thumbnailModel = new CreateThumbnailNodeModel ();  //サムネイルのモデルを初期化
		thumbnailModel.DeSerialize (dummyJson);										 //モデルにダミーのjsonを渡し、デシリアライズ。IDからサムネイルを作る為の前準備

		// No actions are passed to the thumbnail; clicks on this node go through _button instead.
		_thumbnail.create (thumbnailModel, null);

		// The level text comes from the model's _level, while the thumbnail is built from
		// _cardLevel.
		_level.text = _model._level.ToString ();
			
		_name.text = _model._name;

		_mid = _model._mid;

		if (string.IsNullOrEmpty (_model._skillName)) {
			// A null or empty skill name shows "---". The skill effect text is set as given.
			_skillName.text = "---";
		} else {
			_skillName.text = _model._skillName;
		}

		_skillEffect.text = _model._skillEffect;

		// These reads must follow _thumbnail.create, since the values come from the thumbnail
		// built above.
		_speed.text = _thumbnail.getStatus (ThumbnailSortType.Speed).ToString ();
		_attack.text = _thumbnail.getStatus (ThumbnailSortType.Attack).ToString ();
		_defense.text = _thumbnail.getStatus (ThumbnailSortType.Defense).ToString ();
		
		if ((_model._actionNameList != null)) {
			// モデルのアクションリストを読み込み、指定されたアクション名と一致するアクションをリストへ格納
			foreach (string actionName in _model._actionNameList) {
				// For each name, only the first delegate with that method name is kept. Names with
				// no match are skipped, and a repeated name adds its delegate again.
				foreach (UnityEngine.Events.UnityAction<object> action in actionList) {
					if (actionName == action.Method.Name.ToString ()) {
						// _actionList is created once with the object and only added to, so
						// calling create again keeps the earlier actions.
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
                
		// Assigning a fresh event replaces any listeners the button already had.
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
			// Each action receives this node as its argument, in the order of the model's names.
			action (this);
		}
	}

	#endregion
}
