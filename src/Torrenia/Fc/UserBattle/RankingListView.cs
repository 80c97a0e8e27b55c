/*
 * Ranking list with weekly and monthly tabs and a range dropdown. Every tab or range change
 * updates the view model's command and fetches fresh ranking data as a coroutine. ReviewList then
 * rebuilds one RankingUserInfoView per entry, highlights the player's own row and invokes the
 * stored callback. Initialize must run first, since every path reads the stored view model.
 */
namespace Torrenia.Fc.UserBattle
{
	using System.Linq;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Extensions;

	public class RankingListView : MonoBehaviour
	{
		[SerializeField]
		private GameObject emptyTextObj;

		[SerializeField]
		private ButtonExtension weeklyButton;

		[SerializeField]
		private ButtonExtension mounthlyButton;

		[SerializeField]
		private GameObject rankingPrefab;

		[SerializeField]
		private Transform contentsParent;

		[SerializeField]
		private UnityEngine.UI.Dropdown pullDownMenu;

		[SerializeField]
		private BaseScroll scroll;

		private UserBattleViewModel vm;

		private bool isDropInitialize = false;

		private System.Action endcallback;

		private bool initialized = false;

		public void Initialize(UserBattleViewModel viewModel, System.Action callback)
		{
			this.vm = viewModel;
			// The callback is kept and invoked after every list rebuild, not just the first.
			this.endcallback = callback;

			List<UserBattleRankingInfo> RankingInfoList = this.vm.cmd.GetUserRankingInfo();

			// Listeners are added once per component, so repeated Initialize calls do not stack
			// handlers.
			if (!this.initialized)
			{
				this.initialized = true;
				this.weeklyButton.Button.onClick.AddListener(() => 
				{
					this.UpdateSelectionTab(RankingType.Weekly);	
				});

				this.mounthlyButton.Button.onClick.AddListener(() => 
				{
					this.UpdateSelectionTab(RankingType.Mounthly);
				});
			}

			this.UpdateSelectionTab(RankingType.Weekly);
		}

		private void ReviewList()
		{
			contentsParent.GetComponentsInChildren<RankingUserInfoView>().ToList().ForEach(f => 
			{
				Destroy(f.gameObject);
			});

			List<UserBattleRankingInfo> RankingInfoList = this.vm.cmd.GetUserRankingInfo();

			// An empty result shows the empty-state text and builds no rows.
			this.emptyTextObj.SetActive(RankingInfoList.Count == 0);

			RankingInfoList.ForEach(f =>
			{
				GameObject RankingInfoObject = Instantiate(this.rankingPrefab, Vector3.zero, Quaternion.identity) as GameObject;

				RankingInfoObject.transform.SetParent(contentsParent);

				RankingInfoObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

				// A row is marked as the player's when its rank equals vm.MyRanking.
				RankingInfoObject.GetComponent<RankingUserInfoView>().Initialize(f, (f.Ranking == this.vm.MyRanking) ? true : false);
			});

			// The dropdown is filled on the first rebuild and skipped afterwards, so options are
			// not appended twice.
			if (!this.isDropInitialize)
			{
				this.InitializeDropList();
			}

			StartCoroutine(this.DelayMethod(0.2f, () =>
			{
				scroll.verticalNormalizedPosition = 1f;
			}));

			this.endcallback.Invoke();
		}

		/// <summary>
		/// Applies the action immediately and once more after waitTime seconds.
		/// </summary>
		private IEnumerator DelayMethod(float waitTime, System.Action action)
		{
			action();
			
			yield return new WaitForSeconds(waitTime);

			action();
		}

		private void InitializeDropList()
		{
			this.pullDownMenu.onValueChanged.AddListener(v => 
			{
				this.ChangeRange(v);
			});

			// One option is appended per RankingRangeList entry in order; ChangeRange reads the
			// entry at the selected index.
			this.vm.RankingRangeList.ToList().ForEach(f => 
			{
				var option = new UnityEngine.UI.Dropdown.OptionData();

				option.text = f.name;

				this.pullDownMenu.options.Add(option);
			});

			// Needs at least one range entry; the caption shows the first one.
			this.pullDownMenu.captionText.text = this.vm.RankingRangeList[0].name;

			this.isDropInitialize = true;
		}

		private void ChangeRange(int num)
		{
			int ofs = this.vm.RankingRangeList[num].param_list.ofs;
			int lim = this.vm.RankingRangeList[num].param_list.lim;

			// Only the offset and limit change here; the selected tab stays as it was.
			this.vm.cmd.ChangeRankingRange(ofs, lim);
			StartCoroutine(this.vm.cmd.FetchUserBattleRankingInfo(() => 
			{
				this.ReviewList();
			}));
		}

		private void UpdateSelectionTab(RankingType type)
		{
			var selectionTab = new ButtonExtension[]
			{ 
				this.weeklyButton, 
				this.mounthlyButton
			};

			foreach(var tab in selectionTab)
			{
				tab.Button.interactable = true;
			}

			ButtonExtension obj = null;

			switch(type)
			{
				case RankingType.Weekly:
					obj = this.weeklyButton;
					break;

				case RankingType.Mounthly:
					obj = this.mounthlyButton;
					break;

				default:
					break;
			}

			if (obj != null)
				obj.Button.interactable = false;

			// The tab is recorded on the command before the fetch starts, and ReviewList runs only
			// when the fetch calls back.
			this.vm.cmd.ChangeTab(type);
			StartCoroutine(this.vm.cmd.FetchUserBattleRankingInfo(() => 
			{
				this.ReviewList();
			}));
		}
	}
}
