/*
 * Drives a popup that lists rewards by category. Initialize wires the close button and the
 * dropdown, and builds two instance pools that parent their views under the scroll content.
 * RegisterContents stores reward groups keyed by category type and refreshes the dropdown labels.
 * Prepar pre-creates pooled views over several frames. A dropdown selection runs UpdateContents,
 * which returns the views on screen to their pools and takes fresh ones for the chosen category.
 * Initialize must run first, since it creates the dictionaries, lists and pools that every other
 * call uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Extensions;
using Modules.Effect;
using Modules.ObjectPool;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc
{
	public class RewardPopUpView : MonoBehaviour
	{
		private const int FrameCreateCount = 5;

		[SerializeField]
		private EffectController effectController;
		[SerializeField]
		private Text titleText;
		[SerializeField]
		private ScrollRect rewardScrollRect;
		[SerializeField]
		private DropdownExtension selectionDropdown;
		[SerializeField]
		private ButtonExtension closeButton;

		[SerializeField]
		private GameObject titlePrefab;
		[SerializeField]
		private int titleCacheCount;

		[SerializeField]
		private GameObject itemPrefab;
		[SerializeField]
		private int itemCacheCount;

		[SerializeField]
		private GameObject touchBlock;

		/// <summary>
		/// Set once CreateCache completes, so later Prepar calls finish at once without adding
		/// instances.
		/// </summary>
		private bool cached;
		/// <summary>
		/// Title views now taken from the pool and shown; ReleaseContents walks this list to return
		/// them.
		/// </summary>
		private List<RewardTitleView> titleViews;
		private InstancePool<RewardTitleView> titleCache;

		/// <summary>
		/// Item views now shown, tracked the same way as the title views.
		/// </summary>
		private List<RewardItemView> itemViews;
		private InstancePool<RewardItemView> itemCache;

		/// <summary>
		/// Dropdown labels keyed by category type; they are sorted by key before being sent, so
		/// option order follows type order.
		/// </summary>
		private Dictionary<int, string> labelNames;
		/// <summary>
		/// Reward groups per category type; the single-argument RegisterContents stores under key
		/// 0.
		/// </summary>
		private Dictionary<int, RewardGroupInfo[]> rewardInfos;

		public void Initialize(string title)
		{
			labelNames = new Dictionary<int, string>();
			rewardInfos = new Dictionary<int, RewardGroupInfo[]>();

			// Close returns an observable that does nothing until subscribed, so it is subscribed
			// here to play the close effect.
			closeButton.Button.OnClickAsObservable()
				.Subscribe(_ => Close().Subscribe())
				.AddTo(this);

			// Each selection change rebuilds the list in a coroutine bound to this object's
			// lifetime.
			selectionDropdown.OnUpdateSelection().Subscribe(x =>
			{
				var type = labelNames.Keys.OrderBy(k => k).ElementAt(x);
				Observable.FromCoroutine(() => UpdateContents(type)).Subscribe().AddTo(this);
			}).AddTo(this);

			var container = rewardScrollRect.content.gameObject;
			titleViews = new List<RewardTitleView>();
			titleCache = new InstancePool<RewardTitleView>(container, titlePrefab, "title");
			// Pooled views are activated each time they are taken, whether newly made or reused.
			titleCache.OnGetInstanceAsObservable().Subscribe(x =>
			{
				UnityUtility.SetActive(x.gameObject, true);
			}).AddTo(this);

			itemViews = new List<RewardItemView>();
			itemCache = new InstancePool<RewardItemView>(container, itemPrefab, "item");
			itemCache.OnGetInstanceAsObservable().Subscribe(x =>
			{
				UnityUtility.SetActive(x.gameObject, true);
			}).AddTo(this);

			titleText.text = title;
		}

		public IObservable<Unit> Open()
		{
			UnityUtility.SetActive(touchBlock.gameObject, true);
			UnityUtility.SetActive(gameObject, true);

			// Pins the scroll to the top on every late update until the open effect emits, then
			// stops.
			var resetPositionDisposable = Observable.EveryLateUpdate().Subscribe(_ => ResetPosition()).AddTo(this);
			// With no options the dropdown is hidden and the groups stored under key 0 are shown.
			if (selectionDropdown.GetOptions.Count != 0)
			{
				selectionDropdown.Selection(0);
			}
			else
			{
				UnityUtility.SetActive(selectionDropdown, false);
				Observable.FromCoroutine(() => UpdateContents(0)).Subscribe().AddTo(this);
			}
			
			return effectController.Play("Open").Do(_ => resetPositionDisposable.Dispose());
		}

		public IObservable<Unit> Prepar()
		{
			return Observable.FromCoroutine(CreateCache);
		}

		public IObservable<Unit> Close()
		{
			// The touch blocker and the popup are deactivated only after the close effect emits.
			return effectController.Play("Close").Do(_ =>
			{
				UnityUtility.SetActive(touchBlock.gameObject, false);
				UnityUtility.SetActive(gameObject, false);
			}).AsUnitObservable();
		}

		public void RegisterContents(RewardGroupInfo[] rewardGroupInfos)
		{
			// Uses Add with key 0 and no label, so a second call, or a call after type 0 was
			// registered by the other overload, throws on the duplicate key.
			rewardInfos.Add(0, rewardGroupInfos);
		}

		public void RegisterContents(int type, string labelName, RewardGroupInfo[] rewardGroupInfos)
		{
			// Registering an existing type replaces both its label and its groups instead of
			// throwing.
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

			// For example, registering types 2 then 0 gives the options [label of 0, label of 2].
			var labels = labelNames.OrderBy(x => x.Key).Select(x => x.Value).ToArray();
			selectionDropdown.UpdateContents(labels);
		}

		private IEnumerator UpdateContents(int type)
		{
			// Current views are always released first, so an unknown type leaves the list empty.
			ReleaseContents();

			if (!rewardInfos.ContainsKey(type))
			{
				yield break;
			}

			var infos = rewardInfos[type];
			var parent = rewardScrollRect.content.gameObject;

			foreach (var info in infos)
			{
				// A group gets a heading only when its title is non-empty; its items follow it in
				// order.
				if (!string.IsNullOrEmpty(info.Title))
				{
					var titleView = titleCache.Get(parent);
					titleView.SetTitle(info.Title);
					titleViews.Add(titleView);
				}

				foreach(var reward in info.Rewards) 
				{
					var itemView = itemCache.Get(parent);
					// Every item in a group gets the group's IsGet flag.
					itemView.SetRewardItem(reward, info.IsGet);
					itemViews.Add(itemView);
				}
			}

			// The scroll returns to the top after the new views are placed.
			ResetPosition();
		}

		private void ReleaseContents()
		{
			foreach (var view in titleViews)
			{
				titleCache.Release(view);
			}
			titleViews.Clear();

			foreach (var view in itemViews)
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

			// One counter spans both loops, so title and item creations share the per-frame limit.
			var createCount = 0;
			for (var i = 0; i < titleCacheCount; i++)
			{
				titleCache.Prepar();
				if (FrameCreateCount < createCount++)
				{
					yield return null;
				}
			}
			for (var i = 0; i < itemCacheCount; i++)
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
			// A normalized vertical position of 1 is the top of the content.
			rewardScrollRect.verticalNormalizedPosition = 1f;	
		}
	}
}
