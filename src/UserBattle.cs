/*
 * Runs the user-battle top scene. openScene builds the view model, links its Command, and starts
 * the top view's setup, whose callback ends loading and slides the UI in. It then creates the
 * history, rank-detail and reward models and starts their fetches without waiting. The public
 * methods open popups with these models or move to other scenes, and the start button checks
 * battle points against topModel.UseBP first.
 */
using System.Collections;
using System.Collections.Generic;

using UniRx;
using UnityEngine;

using Torrenia.Fc.UserBattle;
using Extensions;

public class UserBattle : MonoBehaviourBase 
{
	private enum PopupKey
	{
		Rule,
		Ranking,
		Reward,
		RankDetail,
		BattleHistry,
	}

	[SerializeField]
	private UserBattleView view;

	[SerializeField]
	private ButtonEx _objChangeSceneButton;

	[SerializeField]
	private SlideItem _objSlideItem;

	[SerializeField]
	private GameObject _SystemDetailObject;

	[SerializeField]
	private GameObject _rewardPopupObject;

	[SerializeField]
	private GameObject _historyPopupObject;

	[SerializeField]
	private GameObject _rankDetailPopupObject;

	[SerializeField]
	private GameObject _rulePopupObject;

	private UserBattleHistoryModel historyModel;
	private UserRankDetailModel rankdetailModel;
	private BattleRewardModel rewardModel;
	private UserBattleViewModel vm;

	public override IEnumerator openScene()
	{
		yield return StartCoroutine(SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial());

		SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();
		vm = new UserBattleViewModel();
		vm.cmd.SetViewModel(vm);

		// This coroutine is not yielded, so openScene carries on while the top view loads. The
		// loading indicator started above ends only in this callback.
		StartCoroutine(view.TopViewInitialize(vm, () =>
		{
			SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();
			_objSlideItem.animetionInSide();
			SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);
		}));

		historyModel = new UserBattleHistoryModel();
		historyModel.Initialize();
		// ToYieldInstruction subscribes and so starts the fetch, but the instruction is not
		// yielded, so the scene does not wait for it. A popup opened early can see a model before
		// its data arrives.
		historyModel.FetchBattleHistoryInfos().ToYieldInstruction();

		rankdetailModel = new UserRankDetailModel();
		rankdetailModel.Initialize();
		rankdetailModel.FetchUserRankListInfos().ToYieldInstruction();

		rewardModel = new BattleRewardModel();
		rewardModel.Initialize();
		rewardModel.FetchBattleRewardInfos().ToYieldInstruction();

		_objChangeSceneButton.onClick.AddListener(() =>
		{
			// Reads topModel, which FetchUserBattleTopInfo sets only on a successful response. For
			// example, 2 points against UseBP 3 opens the BP item popup, while 3 against 3 goes to
			// opponent selection.
			if (SingletonMonoBehaviour<SceneManager>.Instance._BattlePoint < vm.cmd.topModel.UseBP)
			{
				openItemUsePopup();
			}
			else
			{
				changeNextScene();
			}
		});
	}

	public void changeNextScene()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.UserBattleSelectOpponent);
	}

	private void openItemUsePopup()
	{
		ItemPopUp.openPopup(transform, ItemModel.SubCategory.BP, null);
	}

	public override IEnumerator openAnimation()
	{
		yield return true;
	}

	public override IEnumerator closeScene(SceneManager.Scenes nextScene)
	{
		// Waits for the duration returned by animetionOutSide, so the slide-out finishes before
		// the scene closes.
		yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
	}

	public void moveToTeamEdit()
	{
		// The back-scene entry is written before the push, so it is already in the cache when
		// CardDeck opens.
		Cache.getInstance().set(DefsCache.BackScene.BACK_SCENE, SceneManager.Scenes.UserBattle);
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardDeck);
	}

	public void openPopupRule()
	{
		StartCoroutine(_rulePopupObject.GetComponent<RulePopup>().openRulePopup(vm));
	}

	public void openPopupRanking()
	{
		_SystemDetailObject.GetComponent<RankingPopup>().OpenRankingViewer(vm);
	}

	public void openPopupReward()
	{
		StartCoroutine(_rewardPopupObject.GetComponent<RewardPopup>().openRewardPopup());
	}

	public void openPopupHistory()
	{
		// The popup's observable is started but not waited for; the rank-detail popup below works
		// the same way.
		_historyPopupObject.GetComponent<HistoryPopup>().openHistoryPopup(historyModel).ToYieldInstruction();
	}

	public void openPupupRankDetail()
	{
		_rankDetailPopupObject.GetComponent<UserRankDetailPopup>().openRankDetailPopup(rankdetailModel).ToYieldInstruction();
	}
}
