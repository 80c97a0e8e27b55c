/*
 * Builds the display for one friend entry. create casts its argument to a
 * CreateFriendListNodeModel. It then fills the name, level, last-login, profile and rank views,
 * the equipment thumbnail and a leader-card thumbnail. Last, it shows a button set chosen by the
 * model's type. For each visible button, setClickEvent picks the caller's actions whose method
 * names the model lists, stores them in that button's own list, and points the button at a handler
 * that calls each stored action with this node. createNone only hides the node object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// フレンドリストノードオブジェクト
/// </summary>
public class CreateFriendListNode : NodeObject
{
	[SerializeField] private Text _name;
	[SerializeField] private Text _level;
	[SerializeField] private Text _lastUpdate;
	[SerializeField] private Text _profileText;
	[SerializeField] private UserRankView _userRankView;
	/// <summary>
	/// These four objects are the visible containers that create turns on or off by model type; the
	/// four Button fields below are the ones that get click handlers.
	/// </summary>
	[SerializeField] private GameObject _buttonObj;
	[SerializeField] private GameObject _applyingButtonObj;
	[SerializeField] private GameObject _approvalButtonObj;
	[SerializeField] private GameObject _denialButtonObj;
	[SerializeField] private Button _button;
	[SerializeField] private Button _applyingButton;
	[SerializeField] private Button _approvalButton;
	[SerializeField] private Button _denialButton;
	[SerializeField] private CreateThumbnailOthersPlayerNode _thumbnail;
	[SerializeField] private GameObject _nodeObject;
	[SerializeField] private GameObject _newBadge;
	[SerializeField] EquipmentSimpleThumbnailView equipThumbnail;

	// 押したときへ処理へのイベントリスト
	private List<UnityEngine.Events.UnityAction<object>> _actionList =
		new List<UnityEngine.Events.UnityAction<object>>();

	// 押したときへ処理へのイベントリスト
	private List<UnityEngine.Events.UnityAction<object>> _applyingActionList =
		new List<UnityEngine.Events.UnityAction<object>>();

	// 押したときへ処理へのイベントリスト
	private List<UnityEngine.Events.UnityAction<object>> _approvalActionList =
		new List<UnityEngine.Events.UnityAction<object>>();

	// 押したときへ処理へのイベントリスト
	private List<UnityEngine.Events.UnityAction<object>> _denialActionList =
		new List<UnityEngine.Events.UnityAction<object>>();

	/// <summary>
	/// モデルプロパティ
	/// </summary>
	public CreateFriendListNodeModel _model { get; private set; }

	/// <summary>
	/// モデルプロパティ
	/// </summary>
	public CreateThumbnailNodeModel _thumbnailModel { get; private set; }

	/// <summary>
	/// ノードをセットアップする
	/// </summary>
	/// <param name="obj">モデル</param>
	/// <param name="actionList">アクションリスト</param>
	public override void create(object obj, List<UnityEngine.Events.UnityAction<object>> actionList)
	{
		// モデル保存
		_model = obj as CreateFriendListNodeModel;

		// obj must be a CreateFriendListNodeModel: the as-cast gives null for any other type, and
		// this first member access then throws a NullReferenceException.
		_name.text = _model._name;
		_level.text = _model._level.ToString();
		// The label is fixed text; _lastUpdate is shown exactly as the model read it, with no date
		// formatting.
		_lastUpdate.text = "最終ログイン　" + _model._lastUpdate;
		_profileText.text = _model._profileText;
		// The raw rank id from the model goes straight to the rank view, which picks the sprite.
		_userRankView.setSprite(_model._rank);

		// 新規の表示
		int _newFlag = _model._newFriend;

		// The equipment rarity and asset URL were looked up from master data by the model, so only
		// the id and limit break count come from the friend payload.
		equipThumbnail.Initialize(_model._equipmentId, _model._equipmentAssetUrl, _model._equipmentRarity, _model._equipLimitBreakCount);

		// サムネイル
		Dictionary<string, object> userCardJsonObj =
			new Dictionary<string, object> () {
			{ DefsJsonKey.Thumbnail.CARD_ID,_model._cardId },
			{ DefsJsonKey.Thumbnail.USER_CARD_ID, 1 },
			{ DefsJsonKey.Thumbnail.LEVEL, _model._cardLevel },
			{ DefsJsonKey.Thumbnail.LIMIT_BREAK_COUNT, _model._limitBreakCount }
		};
		// The dictionary has the shape CreateThumbnailNodeModel.DeSerialize reads: the card master
		// record for the leader card, plus a user-card dictionary with the model's card id, level
		// and limit break count.
		Dictionary<string, object> jsonObj = new Dictionary<string, object>() {
			{ DefsJsonKey.Thumbnail.ThumbnailMaster.CARD_MASTER, CacheMasterDataManager.getCardMasterByPrimaryKey(_model._cardId) },
			{ DefsJsonKey.Thumbnail.USER_CARD_LIST, userCardJsonObj }
		};

		// モデルをセットアップ
		_thumbnailModel = new CreateThumbnailNodeModel();
		// The thumbnail model must be deserialized before it is handed to _thumbnail.create, which
		// reads its fields.
		_thumbnailModel.DeSerialize(jsonObj);
		_thumbnail.create(_thumbnailModel, null);
		// Switches the thumbnail's status line to its level display.
		_thumbnail.changeStatusText (ThumbnailSortType.Level);

		// The type selects the layout: List uses the main button and new badge, Applying uses the
		// applying button, and ApprovalPending uses the approval and denial buttons. For any other
		// value, no handlers are wired and visibility stays as it was.
		if (_model._type == CreateFriendListNodeModel.Type.List)
		{
			// セットアップ
			setClickEvent(_model._actionNameList, actionList, _actionList, _button, clickEvent);
			// The badge shows only when _newFriend is exactly 1; 0, 2 or any other value hides it.
			if (_newFlag == 1)
			{
				_newBadge.SetActive(true);
			}
			else
			{
				_newBadge.SetActive(false);
			}
			// Each branch sets all four containers, so what is visible depends only on the current
			// type, not on an earlier create call.
			_buttonObj.SetActive(true);
			_applyingButtonObj.SetActive(false);
			_approvalButtonObj.SetActive(false);
			_denialButtonObj.SetActive(false);
		}
		else if (_model._type == CreateFriendListNodeModel.Type.Applying)
		{
			// セットアップ
			setClickEvent(_model._applyingActionNameList, actionList, _applyingActionList, _applyingButton, applyingClickEvent);
			_buttonObj.SetActive(false);
			_applyingButtonObj.SetActive(true);
			_approvalButtonObj.SetActive(false);
			_denialButtonObj.SetActive(false);
		}
		else if (_model._type == CreateFriendListNodeModel.Type.ApprovalPending)
		{
			// セットアップ
			setClickEvent(_model._approvalActionNameList, actionList, _approvalActionList, _approvalButton, approvalClickEvent);
			// Approval pending wires two buttons at once, each with its own name list and its own
			// stored action list, so approve and deny can run different callbacks.
			setClickEvent(_model._denialActionNameList, actionList, _denialActionList, _denialButton, denialClickEvent);
			_buttonObj.SetActive(false);
			_applyingButtonObj.SetActive(false);
			_approvalButtonObj.SetActive(true);
			_denialButtonObj.SetActive(true);
		}
	}

	/// <summary>
	/// ノードをセットアップする（空
	/// </summary>
	public override void createNone()
	{
		// The empty variant hides the whole node object instead of filling any views.
		_nodeObject.SetActive(false);
	}

	/// <summary>
	/// クリック設定
	/// </summary>
	private void setClickEvent(
		List<string> actionNameList,
		List<UnityEngine.Events.UnityAction<object>> modelActionList,
		List<UnityEngine.Events.UnityAction<object>> actionList,
		Button button,
		UnityEngine.Events.UnityAction call)
	{
		// Clearing first means a second create on the same node replaces the stored actions
		// instead of adding to them.
		actionList.Clear();
		// If the name list is null, no actions are stored but the button is still wired below, so
		// a click calls nothing.
		if (actionNameList != null)
		{
			// アクション群を探す
			foreach (string aName in actionNameList)
			{
				// 控えのアクション群を検索
				foreach (UnityEngine.Events.UnityAction<object> action in modelActionList)
				{
					// もしあれば
					if (aName == action.Method.Name.ToString())
					{
						// アクションリストへ結び付ける
						actionList.Add(action);
						// Only the first candidate with a matching method name is taken. Stored
						// order follows the name list: names [a, b] with candidates [b, a] store
						// [a, b]. A name listed twice is stored, and run, twice.
						break;
					}
				}
			}
		}
		// タップイベント結び付け
		Button.ButtonClickedEvent buttonEvent = new Button.ButtonClickedEvent();
		buttonEvent.AddListener (call);
		// Assigning a new event replaces the button's whole onClick, which drops listeners from
		// earlier calls and any set in the Inspector.
		button.onClick = buttonEvent;
	}

	/// <summary>
	/// クリックイベント
	/// </summary>
	private void clickEvent()
	{
		// アクションリストへ結び付ける
		foreach (UnityEngine.Events.UnityAction<object> action in _actionList)
		{
			// Every action receives this node, so a handler can read _model to tell which friend
			// was tapped.
			action(this);
		}
	}

	/// <summary>
	/// クリックイベント
	/// </summary>
	private void applyingClickEvent()
	{
		// アクションリストへ結び付ける
		foreach (UnityEngine.Events.UnityAction<object> action in _applyingActionList)
		{
			action(this);
		}
	}

	/// <summary>
	/// クリックイベント
	/// </summary>
	private void approvalClickEvent()
	{
		// アクションリストへ結び付ける
		foreach (UnityEngine.Events.UnityAction<object> action in _approvalActionList)
		{
			action(this);
		}
	}

	/// <summary>
	/// クリックイベント
	/// </summary>
	private void denialClickEvent()
	{
		// アクションリストへ結び付ける
		foreach (UnityEngine.Events.UnityAction<object> action in _denialActionList)
		{
			action(this);
		}
	}
}
