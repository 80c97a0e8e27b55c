/*
 * Reward list with weekly and monthly tabs. Initialize splits the given rewards by type and opens
 * the weekly tab. Each tab switch disables its own button, destroys the current rows, instantiates
 * one BattleRewardScrollItemView per tier under contentsParent and scrolls back to the top.
 */
namespace Torrenia.Fc.UserBattle
{
	using System.Linq;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Extensions;

	public class BattleRewardListView : MonoBehaviour
	{
		[SerializeField]
		private ButtonExtension weeklyButton;

		[SerializeField]
		private ButtonExtension mounthlyButton;

		[SerializeField]
		private GameObject rewardParentPrefab;

		[SerializeField]
		private Transform contentsParent;

		[SerializeField]
		private BaseScroll scroll;

		private List<BattleRewardInfo> mList;

		private List<BattleRewardInfo> wList;

		private bool initialized = false;

		public void Initialize(List<BattleRewardInfo> list, System.Action callback)
		{
			this.mList = list.Where(w => w.Type == RewardType.Mounthly).ToList();

			this.wList = list.Where(w => w.Type == RewardType.Weekly).ToList();

			this.UpdateSelectionTab(RewardType.Weekly);

			// The flag keeps the click listeners from being added again on a later Initialize,
			// which would run each tab switch more than once per click.
			if (!this.initialized)
			{
				this.initialized = true;
				this.weeklyButton.Button.onClick.AddListener(() => 
				{
					this.UpdateSelectionTab(RewardType.Weekly);	
				});

				this.mounthlyButton.Button.onClick.AddListener(() => 
				{
					this.UpdateSelectionTab(RewardType.Mounthly);
				});
			}

			// The callback is invoked synchronously, before the delayed scroll reset below runs
			// its second pass.
			callback.Invoke();

			StartCoroutine(this.DelayMethod(0.2f, () =>
			{
				scroll.verticalNormalizedPosition = 1f;
			}));
		}
			
		private void ChangeType(RewardType type)
		{
			// Destroy takes effect at the end of the frame, so the old rows are still children
			// while the new ones are added.
			contentsParent.GetComponentsInChildren<BattleRewardScrollItemView>().ForEach(f => 
			{
				Destroy(f.gameObject);
			});

			List<BattleRewardInfo> contentsList = new List<BattleRewardInfo>();

			// A type other than the two tabs leaves the list empty, so no rows are shown.
			switch (type)
			{
				case RewardType.Mounthly:
					contentsList = this.mList;
					break;
				
				case RewardType.Weekly:
					contentsList = this.wList;
					break;
			}

			contentsList.ForEach(f =>
			{
				GameObject obj = Instantiate(this.rewardParentPrefab, Vector3.zero, Quaternion.identity) as GameObject;

				obj.transform.SetParent(contentsParent);

				obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

				obj.GetComponent<BattleRewardScrollItemView>().Initialize(f);
			});

			StartCoroutine(this.DelayMethod(0.05f, () =>
			{
				scroll.verticalNormalizedPosition = 1f;
			}));
		}

		/// <summary>
		/// Runs the action right away and once more after waitTime seconds.
		/// </summary>
		private IEnumerator DelayMethod(float waitTime, System.Action action)
		{
			action();
			
			yield return new WaitForSeconds(waitTime);

			action();
		}

		private void UpdateSelectionTab(RewardType type)
		{
			var selectionTab = new ButtonExtension[]
			{ 
				this.weeklyButton, 
				this.mounthlyButton
			};

			// Every tab is re-enabled and then only the selected one disabled, so the current tab
			// cannot be clicked again. A type with no button leaves all tabs enabled.
			foreach(var tab in selectionTab)
			{
				tab.Button.interactable = true;
			}

			ButtonExtension obj = null;

			switch(type)
			{
				case RewardType.Weekly:
					obj = this.weeklyButton;
					break;

				case RewardType.Mounthly:
					obj = this.mounthlyButton;
					break;

				default:
					break;
			}

			if (obj != null)
				obj.Button.interactable = false;

			this.ChangeType(type);
		}
	}
}
