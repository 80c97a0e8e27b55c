/*
 * Fills one character-episode button on the scenario screen from its model. create copies the
 * texts and card thumbnail and loads the quest and common atlases, then applies the restricted
 * style, the status badge and the frame, in that order. It keeps the handlers whose method names
 * the model lists, and a click runs them with this button as the argument. createNone hides the
 * node instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// シナリオの舞台を作る画面でキャラ章を作るボタンの設定をするクラス
/// </summary>
public class CreateScenarioCharaEpisordButton : NodeObject {
	[SerializeField]
	private Text _subject;
	[SerializeField]
	private Text _openCondition;
	[SerializeField]
	private Image _bg;
	[SerializeField]
	private Image _lineImage;
	[SerializeField]
	private Image _newImage;
	[SerializeField]
	private Image _filterImage;
	[SerializeField]
	private Button _selectButton;
	[SerializeField]
	private GameObject _objNode;
	[SerializeField]
	private GameObject _objThumbnail;
	[SerializeField]
	private Transform _ThumbnailParents;
	[SerializeField]
	private Image _charaThumbnail;
	[SerializeField]
	private Image _thumbnailFrame;

	public CreateScenarioCharaEpisordButtonModel _model {
		get;
		private set;
	}

	public CardMasterModel _cardMasterModel {
		get;
		set;
	}

	/// <summary>
	/// Handlers chosen in create, in the order of the model's names; create appends to this list
	/// and does not clear it.
	/// </summary>
	private List<UnityAction<object>> _actionList = new List<UnityAction<object>>();

	/// <summary>
	/// Hides the condition text and filter first. Then 0 shows the new badge, 1 hides it, and 9
	/// shows the text and filter in white. Any other value leaves the badge unchanged.
	/// </summary>
	private int _SetCondition {
		set {
			_openCondition.enabled = false;
			_filterImage.enabled = false;
			switch (value) {
				case 0:
					_newImage.enabled = true;
					break;
				case 1:
					_newImage.enabled = false;
					break;
				case 9:
					_openCondition.enabled = true;
					_filterImage.enabled = true;
					_openCondition.color = Color.white;
					break;
			}
		}
	}

	private Sprite[] _spliteQuestAtlas;
	private Sprite[] _spliteCommonAtlas;

	private Color _cheerColor = new Color(1f / 255f, 75f / 255f, 199f / 255f);
	private Color _ownColor = new Color(246f / 255f, 54f / 255f, 153f / 255f, 1f);

	/// <summary>
	/// true picks the "own" sprites and the pink colour, false the "cheer" sprites and blue. Both
	/// atlases must be loaded, and a missing sprite name yields a null sprite.
	/// </summary>
	private bool _SetRestricted {
		set {
			if (value) {
				_bg.sprite = System.Array.Find(_spliteQuestAtlas, sprite => sprite.name.Equals("btn_itirann_own"));
				_lineImage.sprite = System.Array.Find(_spliteCommonAtlas, sprite => sprite.name.Equals("line_pink"));
				_subject.color= _ownColor;
				_openCondition.color= _ownColor;

			} else {
				_bg.sprite = System.Array.Find(_spliteQuestAtlas, sprite => sprite.name.Equals("btn_itirann_cheer"));
				_lineImage.sprite = System.Array.Find(_spliteCommonAtlas, sprite => sprite.name.Equals("line_blue"));
				_openCondition.color = _cheerColor;
				_subject.color = _cheerColor;
			}
		}
	}

	/// <summary>
	/// シナリオ選択画面に置くボタンを生成する処理
	/// </summary>
	public override void create (object obj, List<UnityAction<object>> actionList) {
		_model = obj as CreateScenarioCharaEpisordButtonModel;
		_cardMasterModel = _model._cardMaserModel;
		_charaThumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite (_model._cardId);

		_subject.text = _model._subject;
		_openCondition.text = _model._openCondition;

		_spliteQuestAtlas = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.QUEST_PATH);
		_spliteCommonAtlas = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
		_SetRestricted = _model._restrictedFlg;
		// Comes after the restricted style so that status 9 can turn the condition text white.
		_SetCondition = _model._scenarioStatus;
		changeFrame ();

		var copy = Instantiate (_objThumbnail);
		copy.GetComponent<Transform> ().SetParent (_ThumbnailParents, false);

		if (_model._actionNameList != null) {
			foreach (var actionName in _model._actionNameList) {
				foreach (var action in actionList) {
					// Handlers are matched by method name and the first match wins. A name listed
					// twice adds its handler twice.
					if (actionName == action.Method.Name.ToString ()) {
						_actionList.Add (action);
						break;
					}
				}
			}
		}

		var button = new Button.ButtonClickedEvent ();
		button.AddListener (clickEvent);
		// Replaces the whole click event, dropping any earlier listeners.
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

	/// <summary>
	/// エピソードボタンにカードの情報に応じてフレームを設定する処理
	/// </summary>
	private void changeFrame () {

		var loadAllSprite = Resources.LoadAll<Sprite> (DefsClient.AtlasPaths.THUMBNAIL_PATH);
		// With no card master model, as when no card matched the id, the "Deluxe" frame is used.
		// Otherwise the name is the element type and rarity, so rarity 3 gives "<type>_3".
		if (_cardMasterModel != null) {
			_thumbnailFrame.sprite = System.Array.Find (loadAllSprite, sprite => sprite.name.Equals (CardElement.getElementType (_cardMasterModel._element).ToString() + "_" + _cardMasterModel._rarity));
		} else {
			_thumbnailFrame.sprite = System.Array.Find (loadAllSprite, sprite => sprite.name.Equals ("Deluxe"));
		}
	}
}
