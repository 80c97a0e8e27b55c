/*
 * Builds the raid boss panel, where the player spends battle points on an attack or asks friends
 * for help, and shows a countdown to the boss's limit time. Initialize fills the labels from a
 * RaidBattleInfoModel and wires buttons according to the battle count and help status. An attack
 * stores its type, the battle id and a full-attack flag in the cache, then pushes the boss
 * animation scene. A help request calls the server and redraws the help buttons. Update advances a
 * local copy of the server time each frame to refresh the countdown.
 */
using Api;
using Common;
using Torrenia.Fc.Card;
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.QuestAnimation
{
public class RaidBossAlternativeView : MonoBehaviour
{
	private enum AttackType
	{
		First = 0,
		Normal = 1,
		Full = 2
	}

	private enum HelpType
	{
		Execute = 0,
		NonExecute = 1,
		ExecuteAfter = 2
	}

	[SerializeField]
	private GameObject helpButtonOnObj;

	[SerializeField]
	private GameObject helpButtonOffObj;

	[SerializeField]
	private GameObject helpButtonFinishedObj;

	[SerializeField]
	private GameObject firstAttackButtonObj;

	[SerializeField]
	private GameObject secondAttackButtonObj;

	[SerializeField]
	private Text raidBossName;

	[SerializeField]
	private Slider hpGaugeSlider;

	[SerializeField]
	private Text hpText;

	[SerializeField]
	private Text endTimeText;

	[SerializeField]
	private ButtonExtension helpButton;

	[SerializeField]
	private ButtonExtension firstAttackButton;

	[SerializeField]
	private ButtonExtension secondAttackButton;

	[SerializeField]
	private ButtonExtension secondFullAtttackButton;

	[SerializeField]
	private ButtonExtension questListButton;

	[SerializeField]
	private ButtonExtension questContinueButton;

	[SerializeField]
	private Image raidBossElement;

	private RaidBattleInfoModel infoModel = new RaidBattleInfoModel();

	/// <summary>
	/// A local clock seeded from the server time and advanced by frame time, not read from the
	/// device.
	/// </summary>
	private DateTime nowTime = default(DateTime);

	/// <summary>
	/// Zero unless Initialize is given an id. It is sent with help requests and cached for the
	/// battle scene.
	/// </summary>
	private int battleId;

	/// <summary>
	/// A null model leaves every label and button unwired. Update still runs, but UpdateEndTime
	/// skips a null model.
	/// </summary>
	public void Initialize(RaidBattleInfoModel model, DateTime nowTime, int battleId = 0)
	{
		infoModel = model;
		this.battleId = battleId;
		if (infoModel != null)
		{
			raidBossName.text = infoModel._raid_boss_name;
			// Example: 300 of 1000 hit points shows "300/1000" and fills the gauge to 0.3.
			hpText.text = infoModel._raid_boss_hp + "/" + infoModel._raid_boss_hp_max;
			hpGaugeSlider.value = (float)infoModel._raid_boss_hp / (float)infoModel._raid_boss_hp_max;
			this.nowTime = nowTime;
			// AddTo ties each subscription to this component, so the subscription is disposed when
			// the component is destroyed.
			ObservableExtensions.Subscribe(questListButton.Button.OnClickAsObservable(), delegate
			{
				SingletonMonoBehaviour<RaidBossManager>.Instance.clickReturnQuestListButton();
			}).AddTo(this);
			int questStageIdFromCache = QuestAnim.getQuestStageIdFromCache();
			// The continue button is live only when the cache holds a positive quest stage id.
			// Otherwise it stays visible but disabled.
			if (0 < questStageIdFromCache)
			{
				questContinueButton.Button.interactable = true;
				questContinueButton.Button.enabled = true;
				ObservableExtensions.Subscribe(questContinueButton.Button.OnClickAsObservable(), delegate
				{
					SingletonMonoBehaviour<RaidBossManager>.Instance.clickQuestExecutionButton();
				}).AddTo(this);
			}
			else
			{
				questContinueButton.Button.interactable = false;
				questContinueButton.Button.enabled = false;
			}
			// A battle count of 0 offers only the first attack. Any later count offers the normal
			// and full attacks instead.
			bool isFirstAttack = infoModel._battle_count == 0;
			if (isFirstAttack)
			{
				firstAttackButtonObj.SetActive(true);
				secondAttackButtonObj.SetActive(false);
				ObservableExtensions.Subscribe(firstAttackButton.Button.OnClickAsObservable(), delegate
				{
					Attack(AttackType.First);
				}).AddTo(this);
			}
			else
			{
				firstAttackButtonObj.SetActive(false);
				secondAttackButtonObj.SetActive(true);
				ObservableExtensions.Subscribe(secondAttackButton.Button.OnClickAsObservable(), delegate
				{
					Attack(AttackType.Normal);
				}).AddTo(this);
				ObservableExtensions.Subscribe(secondFullAtttackButton.Button.OnClickAsObservable(), delegate
				{
					Attack(AttackType.Full);
				}).AddTo(this);
			}
			SetHelpButton();
			ElementInfo.Element elementType = ElementInfo.getElementType(infoModel._raid_boss_element);
			// Only the three listed elements set a sprite. Any other element keeps the image's
			// current sprite.
			Sprite[] array = ClientResourcesLoad.atlasSpriteLoadAll("Atlas/ThumbnailAtlas");
			switch (elementType)
			{
			case ElementInfo.Element.Fighter:
				raidBossElement.sprite = ClientResourcesLoad.loadFindSprite(array, "Fighter");
				break;
			case ElementInfo.Element.Speeder:
				raidBossElement.sprite = ClientResourcesLoad.loadFindSprite(array, "Speeder");
				break;
			case ElementInfo.Element.AllRounder:
				raidBossElement.sprite = ClientResourcesLoad.loadFindSprite(array, "AllRounder");
				break;
			}
		}
	}

	private void Update()
	{
		UpdateEndTime();
	}

	/// <summary>
	/// The cached attack type is the enum value: 0 first, 1 normal, 2 full. The cost comes from the
	/// boss info's battle choice list.
	/// </summary>
	private void Attack(AttackType type)
	{
		int attackPoint = 0;
		switch (type)
		{
		case AttackType.First:
			attackPoint = infoModel._battle_choice_list._first_attack;
			Cache.getInstance().set(DefsCache.QuestAnim.ATTACK_TYPE, (int)type);
			break;
		case AttackType.Normal:
			attackPoint = infoModel._battle_choice_list._normal_attack;
			Cache.getInstance().set(DefsCache.QuestAnim.ATTACK_TYPE, (int)type);
			break;
		case AttackType.Full:
			attackPoint = infoModel._battle_choice_list._full_attack;
			Cache.getInstance().set(DefsCache.QuestAnim.ATTACK_TYPE, (int)type);
			break;
		}
		ExecutionRaidBattle(attackPoint);
	}

	/// <summary>
	/// Battle points are deducted locally before the scene push. Example: with 5 points and a cost
	/// of 3, 2 remain.
	/// </summary>
	private void ExecutionRaidBattle(int attackPoint)
	{
		int battlePoint = SingletonMonoBehaviour<SceneManager>.Instance.getBattlePoint();
		if (battlePoint >= attackPoint)
		{
			SingletonMonoBehaviour<SceneManager>.Instance.setBattlePoint(battlePoint - attackPoint);
			// The flag is derived from the cost. Example: with a full-attack cost of 3, spending 3
			// gives 1 and any other cost gives 0.
			int isFullAttack = ((attackPoint == infoModel._battle_choice_list._full_attack) ? 1 : 0);
			Cache.getInstance().set(DefsCache.QuestAnim.SELECT_RAID_BATTLE_ID, battleId);
			Cache.getInstance().set(DefsCache.QuestAnim.IS_FULL_ATTACK, isFullAttack);
			SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.BossAnim);
		}
		else if (battlePoint < attackPoint)
		{
			// With too few points, no state changes and the item popup opens under the first
			// object tagged BaseScene.
			ItemPopUp.openPopup(GameObject.FindGameObjectsWithTag("BaseScene")[0].transform, ItemModel.SubCategory.BP, null, null);
		}
	}

	private void SetHelpButton()
	{
		// Status 0 shows the active button and wires the request, 1 shows the disabled button, and
		// 2 shows the finished button. Any other value changes nothing.
		HelpType helpType = (HelpType)infoModel._help_status;
		switch (helpType)
		{
		case HelpType.Execute:
			helpButtonOnObj.SetActive(true);
			helpButtonOffObj.SetActive(false);
			helpButtonFinishedObj.SetActive(false);
			ObservableExtensions.Subscribe(helpButton.Button.OnClickAsObservable(), delegate
			{
				// ToYieldInstruction subscribes to the observable, which starts the help request
				// coroutine. The click handler does not wait for it to finish.
				RequestBattleHelp().ToYieldInstruction();
			}).AddTo(this);
			break;
		case HelpType.NonExecute:
			helpButtonOnObj.SetActive(false);
			helpButtonOffObj.SetActive(true);
			helpButtonFinishedObj.SetActive(false);
			break;
		case HelpType.ExecuteAfter:
			helpButtonOnObj.SetActive(false);
			helpButtonOffObj.SetActive(false);
			helpButtonFinishedObj.SetActive(true);
			break;
		}
	}

	private IObservable<Unit> RequestBattleHelp()
	{
		return Observable.AsUnitObservable<Unit>(Observable.FromCoroutine<Unit>((IObserver<Unit> _) => RequestBattleHelpInternal()));
	}

	private IEnumerator RequestBattleHelpInternal()
	{
		Dictionary<string, object> paramHelp = new Dictionary<string, object>();
		paramHelp.Add(AddParamKey.ID, battleId);
		paramHelp.Add(AddParamKey.REQUEST_RAID_BATTLE_TYPE, 1);
		ApiResult apiresult = null;
		yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Url.EXE_REQUEST_RAID_BATTLE_HELP, delegate(ApiResult result)
		{
			apiresult = result;
		}, paramHelp));
		// On success the status becomes 2 locally and SetHelpButton swaps the active button for
		// the finished one. On failure nothing changes.
		if (apiresult._isSuccess)
		{
			RequestRaidBattleHelpModel helpModel = new RequestRaidBattleHelpModel();
			helpModel.DeSerialize(apiresult._data);
			SingletonMonoBehaviour<QuestAnimPopUpManager>.Instance.helpPopUp(helpModel._battle_help_friend_msg);
			infoModel.settledHelp();
			SetHelpButton();
		}
	}

	private void UpdateEndTime()
	{
		if (infoModel != null && infoModel._limit_time != null)
		{
			// The frame delta is converted to ticks, so sub-millisecond parts are kept.
			TimeSpan timespan = getCurrentRaidBossTime(TimeSpan.FromTicks((long)((double)Time.deltaTime * TimeSpan.TicksPerSecond)));
			if (!isEndTime(timespan))
			{
				// Whole days are folded into the hours. Example: 1 day 2 h shows as "26:00:00".
				string text = ((int)timespan.TotalHours).ToString("00") + ":" + timespan.Minutes.ToString("00") + ":" + timespan.Seconds.ToString("00");
				if (endTimeText.text != text)
				{
					endTimeText.text = text;
				}
			}
			else
			{
				// Once less than one second remains, this popup is requested on every frame and
				// the label keeps its last text.
				SingletonMonoBehaviour<QuestAnimPopUpManager>.Instance.endTimePopUp();
			}
		}
	}

	/// <summary>
	/// Advances the local clock first, then returns the limit time minus the clock. Example: with
	/// server time 12:00:00 and limit 12:10:00, after 30 seconds of frames the result is 9 min 30
	/// s, shown as 00:09:30.
	/// </summary>
	private TimeSpan getCurrentRaidBossTime(TimeSpan timespan)
	{
		nowTime += timespan;
		return DateTime.Parse(infoModel._limit_time) - nowTime;
	}

	/// <summary>
	/// True once less than one second remains, including any negative remaining time.
	/// </summary>
	private bool isEndTime(TimeSpan timespan)
	{
		return timespan.TotalSeconds < 1.0;
	}
}
}
