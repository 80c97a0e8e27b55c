/*
 * Virtual scroll listing battle history, reading its rows straight from a UserBattleHistoryModel.
 * Initialize must run first: it stores the model and refreshes the rows and the empty-list label
 * whenever the model reports a history type change. It also hands the model to each row item as
 * the scroll creates it.
 */
namespace Torrenia.Fc.UserBattle
{
	using System;
	using global::Modules.UI;
	using global::Modules.UI.VirtualScroll;
	using UnityEngine;
	using UnityEngine.UI;
	using UniRx;
	using Extensions;

	/// <summary>
	/// バトル履歴のスクロールビュー
	/// </summary>
	public class BattleHistoryScrollView : VirtualScroll<BattleHistoryInfo>
	{
		[SerializeField]
		private Text emptyContentsText;

		private UserBattleHistoryModel model;

		protected override BattleHistoryInfo[] Contents
		{
			get
			{
				// Read on every access, so it reflects the model's current state.
				return model.GetBattleHistoryInfos();
			}
		}

		public IObservable<Unit> Initialize(UserBattleHistoryModel model)
		{
			this.model = model;

			model.OnUpdateHistoryTypeAsObservable()
				.Subscribe(x =>
				{
					emptyContentsText.gameObject.SetActive(Contents.IsEmpty());
					UpdateContents().Subscribe().AddTo(this);
				}).AddTo(this);

			OnCreateItemAsObservable().Subscribe(x =>
			{
				BattleHistoryScrollItemView battleHistoryScrollItemView = x.GetComponent<BattleHistoryScrollItemView>();
				battleHistoryScrollItemView.SetModel(model);

			}).AddTo(this);

			emptyContentsText.gameObject.SetActive(Contents.IsEmpty());
			return SetupContents();
		}
	}
}
