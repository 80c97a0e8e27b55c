/*
 * Shows a popup listing reward groups, chosen with a dropdown. Initialize must run first because
 * it creates the dictionaries, pools and subscriptions that every other member uses. Prepar
 * creates pooled views ahead of time, and RegisterContents maps each type key to a label and
 * reward groups and rebuilds the dropdown. A dropdown change runs UpdateContents, which returns
 * the current views to their pools and builds title and item views for the chosen type. Open and
 * Close play effects and switch the popup and its touch blocker on and off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UniRx;

using Extensions;
using Modules.Effect;

namespace Torrenia.Fc.CollaborationEvent
{
	public class CollaborationRewardPopUpView : MonoBehaviour
	{
		[SerializeField]
		private EffectController effectController = null;
		[SerializeField]
		private Text titleText = null;
		[SerializeField]
		private ScrollRect rewardScrollRect = null;
		[SerializeField]
        private DropdownExtension selectionDropdown = null;
		[SerializeField]
		private ButtonExtension closeButton = null;
		[SerializeField]
		private GameObject titlePrefab = null;
		[SerializeField]
		private int titleCacheCount = 0;
        [SerializeField]
        private GameObject itemPrefab = null;
        [SerializeField]
        private int itemCacheCount = 0;
		[SerializeField]
		private GameObject touchBlock = null;

		/// <summary>
		/// This limits how many pooled views are created before CreateCache starts yielding frames.
		/// </summary>
		private const int FrameCreateCount = 5;


		/// <summary>
		/// Set only when CreateCache reaches its end. If the coroutine is stopped early, the next
		/// Prepar creates views again.
		/// </summary>
		private bool cached = false;

		/// <summary>
		/// Holds the running build so that a new selection can stop a half-finished one.
		/// </summary>
		private IDisposable updateContentsDisposable = null;

		private List<RewardTitleView> titleViews = null;
		private global::Modules.ObjectPool.InstancePool<RewardTitleView> titleCache = null;
        private List<CollaborationRewardItemView> itemViews = null;
		private global::Modules.ObjectPool.InstancePool<CollaborationRewardItemView> itemCache = null;

		/// <summary>
		/// labelNames and rewardInfos share the same integer type keys.
		/// </summary>
		private Dictionary<int, string> labelNames = null;
        private Dictionary<int, List<CollaboEventRewardModel>> rewardInfos = null;

    	public void Initialize(string title)
		{
            labelNames = new Dictionary<int, string>();
            rewardInfos = new Dictionary<int, List<CollaboEventRewardModel>>();

            closeButton.Button.OnClickAsObservable()
                .Subscribe(_ => Close().Subscribe())
                .AddTo(this);

            // The emitted int is used directly as the type key in rewardInfos.
            selectionDropdown.OnUpdateSelection()
				.Subscribe(x => 
				{
					//  変更した選択議項目に応じて表示を変更する
					if (updateContentsDisposable != null)
					{
						// Stopping the old build leaves the views it already took in the lists.
						// The new build's ReleaseContents then returns them to the pools.
						updateContentsDisposable.Dispose();
					}

					updateContentsDisposable = Observable.FromCoroutine(() => UpdateContents(x))
						.Subscribe()
						.AddTo(this);
				})
				.AddTo(this);

			var parent = rewardScrollRect.content.gameObject;

			titleViews = new List<RewardTitleView>();
			titleCache = new global::Modules.ObjectPool.InstancePool<RewardTitleView>(parent, titlePrefab, "title");
			// Every instance taken from a pool is activated, including reused ones.
			titleCache.OnGetInstanceAsObservable()
				.Subscribe(x => UnityUtility.SetActive(x.gameObject, true))
				.AddTo(this);

            itemViews = new List<CollaborationRewardItemView>();
            itemCache = new global::Modules.ObjectPool.InstancePool<CollaborationRewardItemView>(parent, itemPrefab, "item");
            itemCache.OnGetInstanceAsObservable()
				.Subscribe(x => UnityUtility.SetActive(x.gameObject, true))
				.AddTo(this);

			titleText.text = title;
		}

		public IObservable<Unit> Open()
		{
			UnityUtility.SetActive(touchBlock.gameObject, true);
			UnityUtility.SetActive(gameObject, true);

			// During the open effect the list is pinned to the top on every late update. This
			// stops when the effect emits.
			var resetPositionDisposable = Observable.EveryLateUpdate()
				.Subscribe(_ => ResetPosition())
				.AddTo(this);

			// The first dropdown entry is selected on every open.
			selectionDropdown.Selection(0);

			return effectController.Play("Open")
				.Do(_ =>
				{
					resetPositionDisposable.Dispose();
				});
		}

		public IObservable<Unit> Prepar()
		{
			return Observable.FromCoroutine(() => CreateCache());
		}

		public IObservable<Unit> Close()
		{
			return effectController.Play("Close")
				.Do(_ =>
				{
					// The popup is hidden only after the close effect emits.
					UnityUtility.SetActive(touchBlock.gameObject, false);
					UnityUtility.SetActive(gameObject, false);
				})
				.AsUnitObservable();
		}


        public void RegisterContents(int type, string labelName, List<CollaboEventRewardModel> rewardGroupInfos)
        {
            // Registering an existing type replaces its label and groups. Labels are then rebuilt
            // in key order, so keys registered as 1 then 0 still list label 0 first.
            if (rewardInfos.ContainsKey(type))
            {               
                labelNames[type] = labelName;
                rewardInfos[type] = rewardGroupInfos;
            }
            else
            {
    			labelNames.Add(type, labelName);
				rewardInfos.Add(type, rewardGroupInfos);
		    }

            var labels = labelNames.OrderBy(x => x.Key).Select(x => x.Value).ToArray();
			selectionDropdown.UpdateContents(labels);
        }

        private IEnumerator UpdateContents(int type)
		{
			ReleaseContents();

			// An unknown type leaves the list empty, because the old views were already released.
			if (!rewardInfos.ContainsKey(type))
			{
				yield break;
			}

			var infos = rewardInfos[type];

			var parent = rewardScrollRect.content.gameObject;

			foreach (CollaboEventRewardModel info in infos)
			{
                // A group with an empty title gets no heading, but its items are still listed.
                if(!string.IsNullOrEmpty(info.title))
                {
				    var titleView = titleCache.Get(parent);
				    titleView.SetTitle(info.title);
				    titleViews.Add(titleView);
                }

				foreach (CollaboEventRewardListModel item in info.reward_list)
				{
				    var itemView = itemCache.Get(parent);
				    itemViews.Add(itemView);
                    // The next item waits for this one's texture, so items appear one at a time.
                    yield return itemView.SetRewardItem(item.reward_name, item.img).ToYieldInstruction();
				}
			}

			// After building, the list scrolls back to the top.
			ResetPosition();
		}

        /// <summary>
        /// Returns every view to its pool and clears both tracking lists.
        /// </summary>
        private void ReleaseContents()
		{
			foreach (RewardTitleView view in titleViews)
			{
				titleCache.Release(view);
			}
			titleViews.Clear();

            foreach (CollaborationRewardItemView view in itemViews)
			{
				itemCache.Release(view);
			}
			itemViews.Clear();
		}

		private IEnumerator CreateCache()
		{
			if (cached)
			{
				yield break;
			}

			int createCount = 0;

			for (int i = 0; i < titleCacheCount; i++)
			{
				titleCache.Prepar();
				// The counter is post-incremented and shared by both loops. The check first passes
				// when seven views exist, so seven are created in the first frame and one per
				// frame after that.
				if (FrameCreateCount < createCount++)
				{
					yield return null;
				}
			}
            for (int i = 0; i < itemCacheCount; i++)
			{
				itemCache.Prepar();
				if (FrameCreateCount < createCount++)
				{
					yield return null;
				}
			}

			cached = true;
		}
		

		private void ResetPosition()
		{
			// A value of 1.0 is the top of a ScrollRect's vertical range.
			rewardScrollRect.verticalNormalizedPosition = 1.0f;
		}
	}
}
