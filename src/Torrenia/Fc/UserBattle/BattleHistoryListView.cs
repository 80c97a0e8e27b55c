/*
 * Shows a two-tab battle history list, with one button for attack history and one for defence
 * history. The model's change events drive both the tab state and the scroll view refresh.
 * Initialize must run once to wire these subscriptions, and any later call only refreshes the
 * list.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.UserBattle
{
	using Extensions;

	/// <summary>
	/// Read-only row for one history entry, built by UserBattleHistoryModel.ParseJsonToInfo. IsWin
	/// holds the raw battle_result integer, and ReaderCardId holds the opponent's leader card id,
	/// which is used to load thumbnails.
	/// </summary>
	public class BattleHistoryInfo
	{
		public BattleHistoryInfo(HistoryType type, string name, int level, int rank, int point, int readerId, int isWin, DateTime? time)
		{
			HistoryType = type;
			UserName = name;
			UserLevel = level;
			UserRank = rank;
			UserPoint = point;
			ReaderCardId = readerId;
			IsWin = isWin;
			BattleTime = time;
		}

		public HistoryType HistoryType { get; private set; }
		public string UserName { get; private set; }
		public int UserLevel { get; private set; }
		public int UserRank { get; private set; }
		public int UserPoint { get; private set; }
		public int ReaderCardId { get; private set; }
		public int IsWin { get; private set; }

		public DateTime? BattleTime { get; private set; }
	}

	public class BattleHistoryListView : MonoBehaviour
	{
		[SerializeField]
		private BattleHistoryScrollView scrollView;

		[SerializeField]
		private ButtonExtension historyButton;

		[SerializeField]
		private ButtonExtension defendedButton;

		/// <summary>
		/// Guards the one-time wiring, so a second Initialize does not add duplicate click and
		/// model subscriptions.
		/// </summary>
		private bool initialized;

		/// <summary>
		/// On the first call it sets the tabs from the model's current type, sends button clicks
		/// into the model, and lets the model's events update the tabs and the list. AddTo ties
		/// every subscription to this component's lifetime. Defer holds back scrollView.Initialize
		/// until the returned observable is subscribed.
		/// </summary>
		public IObservable<Unit> Initialize(UserBattleHistoryModel model)
		{
			if (!initialized)
			{
				initialized = true;
				UpdateSelectionTab(model.CurrentHistoryType);

				historyButton.Button.OnClickAsObservable().Subscribe(_ => model.UpdateHistoryType(HistoryType.Battle)).AddTo(this);
				defendedButton.Button.OnClickAsObservable().Subscribe(_ => model.UpdateHistoryType(HistoryType.Defence)).AddTo(this);
				model.OnUpdateHistoryTypeAsObservable().Subscribe(x => UpdateSelectionTab(x)).AddTo(this);
				model.OnUpdateHistoryAsObservable().Subscribe(x => OnUpdateHistory(x)).AddTo(this);

				return Observable.WhenAll(
					Observable.Defer(() => scrollView.Initialize(model))
				).AsUnitObservable();
			}
			else
			{
				return scrollView.UpdateContents();
			}
		}

		/// <summary>
		/// The emitted array is not read here. The scroll view is only told to refresh, and that
		/// refresh is subscribed and disposed with this component.
		/// </summary>
		private void OnUpdateHistory(BattleHistoryInfo[] rankingInfos)
		{
			scrollView.UpdateContents().Subscribe().AddTo(this);
		}

		/// <summary>
		/// The selected tab is marked by making its button non-interactable. Both buttons are
		/// re-enabled first, then the one matching type is disabled. A type other than Battle or
		/// Defence leaves both enabled.
		/// </summary>
		private void UpdateSelectionTab(HistoryType type)
		{
			var buttons = new ButtonExtension[]
			{
				historyButton,
				defendedButton,
			};

			foreach (var item in buttons)
			{
				item.Button.interactable = true;
			}

			ButtonExtension updateButton = null;
			switch (type)
			{
				case HistoryType.Battle:
					updateButton = historyButton;
					break;
				case HistoryType.Defence:
					updateButton = defendedButton;
					break;
			}
			if (updateButton != null)
			{
				updateButton.Button.interactable = false;
			}
		}
	}
}
