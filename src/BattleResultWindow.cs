/*
 * Drives the post-battle result screen for user battles, raids and area bosses. create stores the
 * model and chooses the first state from the view type: team result for user battles, status
 * result otherwise. createWindow instantiates the matching prefab under this object and fills it
 * from the model's JSON. changeState then wires the buttons and marks the flow ENDRESULT. The
 * wired handlers first skip a running animation and, on a later tap, move to the next scene. The
 * next scene depends on view type, cached transition type, tutorial state and stamina.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BattleResultWindow : MonoBehaviour
{
	public void create(BattleResultWindowModel model, Dictionary<int, Dictionary<string, object>> dearMaxList = null)
	{
		// The dear-max animation component is looked up only when a dear-max list is supplied.
		// dearMax relies on it being set.
		if (dearMaxList != null)
		{
			this._dearMaxAnim = this.DearMaxAnimObj.GetComponent<CardDearMaxAnim>();
		}
		this._model = model;
		this._dearMaxList = dearMaxList;
		switch (this._model._viewType)
		{
			case BattleResultWindow.ResultViewType.USERBATTLE:
				this._nowState = BattleResultWindow.ResultState.TEAMRESULT;
				break;
			case BattleResultWindow.ResultViewType.RAID:
				this._nowState = BattleResultWindow.ResultState.STATUSRESULT;
				break;
			case BattleResultWindow.ResultViewType.AREABOSS:
				this._nowState = BattleResultWindow.ResultState.STATUSRESULT;
				break;
		}
		this.createWindow();
	}

	public BattleResultWindowModel _model { get; private set; }

	public void createWindow()
	{
		switch (this._nowState)
		{
			case BattleResultWindow.ResultState.STATUSRESULT:
				// Status results deserialize both the full JSON and the info sub-dictionary; team
				// results use only the info sub-dictionary.
				this._window = UnityEngine.Object.Instantiate<GameObject>(this._statusResultPrefab);
				// Passing false keeps the prefab's local layout relative to this window instead of
				// preserving its world position.
				this._window.GetComponent<RectTransform>().SetParent(base.gameObject.transform, false);
				StatusResultModel statusResultModel = new StatusResultModel(this._model._viewType);
				statusResultModel.DeSerialize(this._model._jsonData, this._model._infoJsonData);
				this._window.GetComponent<StatusResult>().create(statusResultModel, this._objPopup);
				break;
			case BattleResultWindow.ResultState.TEAMRESULT:
				this._window = UnityEngine.Object.Instantiate<GameObject>(this._teamResultPrefab);
				this._window.GetComponent<RectTransform>().SetParent(base.gameObject.transform, false);
				TeamResultModel model = new TeamResultModel();
				model.DeSerialize(this._model._infoJsonData);
				this._window.GetComponent<TeamResult>().create(model, this, this._canvas, this._dearMaxList, this._objPopup);
				break;
		}
		// Must follow window creation, because changeState binds buttons to components on the new
		// _window.
		this.changeState();
	}

	public void dearMax(Sprite sprite, string serif, int cardId, UnityAction<Coroutine> callBack)
	{
		// The running Coroutine is handed to the caller so it can yield on it and wait for the
		// animation to finish.
		callBack(base.StartCoroutine(this.playDearMaxAnim(sprite, serif, cardId)));
	}

	private IEnumerator playDearMaxAnim(Sprite sprite, string serif, int cardId)
	{
		this._dearMaxAnim.set(sprite, serif, cardId);
		this._dearMaxAnim.gameObject.SetActive(true);
		this._dearMaxAnim.startAnim();
		// Waits frame by frame until the animation deactivates its own GameObject; that is the
		// only exit from this loop.
		while (this._dearMaxAnim.gameObject.activeSelf)
		{
			yield return null;
		}
		yield return true;
		yield break;
	}

	private void changeState()
	{
		switch (this._model._viewType)
		{
			case BattleResultWindow.ResultViewType.USERBATTLE:
				switch (this._nowState)
				{
					case BattleResultWindow.ResultState.TEAMRESULT:
						this._okButton.onClick.RemoveAllListeners();
						this._okButton.onClick.AddListener(new UnityAction(this._window.GetComponent<TeamResult>().onClickOkButton));
						this._nowState = BattleResultWindow.ResultState.ENDRESULT;
						break;
				}
				break;
			case BattleResultWindow.ResultViewType.RAID:
			{
				string text = string.Empty;
				// A missing transition type is treated as RIVAL. The switch below matches the enum
				// name as a string, so any other cached text binds no button.
				if (Cache.getInstance().get(DefsCache.SelectQuest.TRANSITION_TYPE) == null)
				{
					text = BattleResultWindow.TransitionType.RIVAL.ToString();
				}
				else
				{
					text = Cache.getInstance().get(DefsCache.SelectQuest.TRANSITION_TYPE).ToString();
				}
				if (this._nowState == BattleResultWindow.ResultState.STATUSRESULT)
				{
					switch (text)
					{
						// The quest path hides OK and shows two buttons: one continues to the next
						// quest, one returns to the quest list.
						case "QUEST":
							this._continueButton.gameObject.SetActive(true);
							this._backButton.gameObject.SetActive(true);
							this._okButton.gameObject.SetActive(false);
							this._continueText.text = "クエストを続ける";
							this._backText.text = "クエスト一覧に戻る";
							this._continueButton.onClick.AddListener(new UnityAction(this.changeQuestAnim));
							this._backButton.onClick.AddListener(new UnityAction(this.changeScene));
							break;
						case "RIVAL":
							this._okButton.onClick.RemoveAllListeners();
							this._okButton.onClick.AddListener(new UnityAction(this.changeScene));
							this._continueButton.gameObject.SetActive(false);
							this._backButton.gameObject.SetActive(false);
							this._okButton.gameObject.SetActive(true);
							break;
						case "HISTORY":
							this._okButton.onClick.RemoveAllListeners();
							this._okButton.onClick.AddListener(new UnityAction(this.changeRivalHistry));
							this._continueButton.gameObject.SetActive(false);
							this._backButton.gameObject.SetActive(false);
							this._okButton.gameObject.SetActive(true);
							break;
					}
					this._nowState = BattleResultWindow.ResultState.ENDRESULT;
				}
				break;
			}
			case BattleResultWindow.ResultViewType.AREABOSS:
				switch (this._nowState)
				{
					case BattleResultWindow.ResultState.STATUSRESULT:
						this._okButton.onClick.RemoveAllListeners();
						this._okButton.onClick.AddListener(new UnityAction(this.changeScene));
						this._nowState = BattleResultWindow.ResultState.ENDRESULT;
						break;
				}
				break;
		}
	}

	private void moveOutSideLeft()
	{
		// The outgoing window plays its "SideOut" animation if it has an Animator. A new window is
		// then built for the current state.
		if (this._window != null && this._window.GetComponent<Animator>() != null)
		{
			this._window.GetComponent<Animator>().Play("SideOut");
		}
		this.createWindow();
	}

	public void changeScene()
	{
		switch (this._model._viewType)
		{
			case BattleResultWindow.ResultViewType.AREABOSS:
				// The first tap during the result animation only requests a skip. A tap after the
				// animation has ended changes scene. A tap between those two states does nothing.
				if (this._window.GetComponent<StatusResult>()._isAnimation)
				{
					this._window.GetComponent<StatusResult>()._isSkip = true;
				}
				else if (this._window.GetComponent<StatusResult>()._isEndAnimation)
				{
					SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Quest);
				}
				break;
			case BattleResultWindow.ResultViewType.RAID:
				if (this._window.GetComponent<StatusResult>()._isAnimation)
				{
					this._window.GetComponent<StatusResult>()._isSkip = true;
				}
				else if (this._window.GetComponent<StatusResult>()._isEndAnimation)
				{
					// A cached reward-list marker means the raid was opened from rival history.
					// The marker is removed before returning there so it does not affect later
					// results.
					object obj = Cache.getInstance().get(DefsCache.RivalHistory.RETUREN_REWARDLIST);
					if (obj != null)
					{
						Cache.getInstance().remove(DefsCache.RivalHistory.RETUREN_REWARDLIST);
						SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.RivalHistory);
					}
					else
					{
						SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Quest);
					}
				}
				break;
			case BattleResultWindow.ResultViewType.USERBATTLE:
				if (this._window.GetComponent<TeamResult>()._isAnimation)
				{
					this._window.GetComponent<TeamResult>()._isSkip = true;
				}
				else if (this._window.GetComponent<TeamResult>()._isEndAnimation)
				{
					// Once the tutorial is cleared, the flow goes to the rank result scene;
					// otherwise the tutorial manager picks the next scene.
					if (SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear)
					{
						SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.UserBattleRankResult);
					}
					else
					{
						SingletonMonoBehaviour<TutorialManager>.Instance.changeSceneNextTutorial();
					}
				}
				break;
		}
	}

	private void changeQuestAnim()
	{
		base.StartCoroutine(this.StartQuest());
		return;
	}

	private IEnumerator StartQuest()
	{
		// User information is refreshed first, so the action-point check below compares against
		// current server data.
		yield return SingletonMonoBehaviour<SceneManager>.Instance.userInformationApi();
		this._questId = (int)Cache.getInstance().get(DefsCache.QuestAnim.STAGE_ID);
		this._stamina = (int)Cache.getInstance().get(DefsCache.QuestAnim.STAGE_STAMINA);
		Debug.Log(this._questId);
		// Example: 8 action points against a stage costing 10 opens the AP item popup. Its first
		// callback continues to the quest animation; its second returns to the quest list. With 10
		// or more points the quest animation starts directly.
		if (SingletonMonoBehaviour<SceneManager>.Instance._ActionPoint < this._stamina)
		{
			ItemPopUp.openPopup(this._itemPopupRoot, ItemModel.SubCategory.AP, delegate()
			{
				this.pushQuestAnimScene();
			}, delegate()
			{
				this.pushScene();
			});
		}
		else
		{
			this.pushQuestAnimScene();
		}
		yield break;
	}

	private void pushQuestAnimScene()
	{
		// Both raid-related cache entries are set to 0 before the stage id is stored and the quest
		// animation scene is pushed.
		Cache.getInstance().set(DefsCache.QuestAnim.SELECT_RAID_BATTLE_ID, 0);
		Cache.getInstance().set(DefsCache.SelectQuest.SELECT_QUEST_ID, this._questId);
		Cache.getInstance().set(DefsCache.QuestAnim.IS_CHOICE_RAIDBOSS, 0);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.QuestAnim);
	}

	private void pushScene()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Quest);
	}

	private void changeRivalHistry()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.RivalHistory);
	}

	private bool isChoiceRaidBossFromCache()
	{
		Debug.Log(Cache.getInstance().get(DefsCache.QuestAnim.IS_CHOICE_RAIDBOSS));
		// The cached value is converted to an integer and then to a boolean, so 0 gives false and
		// any non-zero value gives true.
		return Convert.ToBoolean(Convert.ToInt32(Cache.getInstance().get(DefsCache.QuestAnim.IS_CHOICE_RAIDBOSS)));
	}

	public enum ResultViewType
	{
		USERBATTLE,
		RAID,
		AREABOSS
	}

	private enum ResultState
	{
		BATTLERESULT,
		STATUSRESULT,
		TEAMRESULT,
		/// <summary>
		/// The ResultState from which changeState binds no further buttons.
		/// </summary>
		ENDRESULT = 10
	}

	public enum TransitionType
	{
		QUEST,
		RIVAL,
		HISTORY
	}

	[SerializeField]
	private PopupManager _objPopup;

	[SerializeField]
	private GameObject _battleResultPrefab;

	[SerializeField]
	private GameObject _teamResultPrefab;

	[SerializeField]
	private GameObject _statusResultPrefab;

	[SerializeField]
	private Image _topImage;

	[SerializeField]
	private Button _okButton;

	[SerializeField]
	private Text _okText;

	[SerializeField]
	private Button _backButton;

	[SerializeField]
	private Text _backText;

	[SerializeField]
	private Button _continueButton;

	[SerializeField]
	private Text _continueText;

	[SerializeField]
	private Canvas _canvas;

	[SerializeField]
	private Transform _itemPopupRoot;
	
	public GameObject DearMaxAnimObj;

	private CardDearMaxAnim _dearMaxAnim;

	private int _questId;

	private int _stamina;

	private GameObject _window;

	private BattleResultWindow.ResultState _nowState;

	private BattleResultWindow.TransitionType _transitionType;

	private Dictionary<int, Dictionary<string, object>> _dearMaxList = new Dictionary<int, Dictionary<string, object>>();
}
