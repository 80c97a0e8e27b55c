/*
 * Drives the collaboration event screen. Initialize wires the reward, caution and how-to buttons
 * to their popups and sets the reward popup's title at once. It then returns an observable that
 * initializes the info view, caution popup and how-to popup together. Opening the reward popup
 * first builds the pooled views. The inside and outside reward groups are registered only on the
 * first open, and then the popup opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UniRx;

using Extensions;

namespace Torrenia.Fc.CollaborationEvent
{
	public class CollaborationEventView : MonoBehaviour
	{
		private enum RewardType
		{
			/// <summary>
			/// The integer values become the keys passed to RegisterContents, whose dropdown labels
			/// are sorted by key, so Aokana is listed first.
			/// </summary>
			[Label("蒼の彼方のフォーリズムES")]
			Aokana = 0,
			[Label("コラボ先タイトル")]
			Collaboration = 1,
		}

		[SerializeField]
		private CollaborationEventInfoView eventInfoView = null;
		[SerializeField]
		private ButtonExtension rewardButton = null;
		[SerializeField]
		private ButtonExtension cautionStateButton = null;
		[SerializeField]
		private ButtonExtension howtoButton = null;
		[SerializeField]
		private CollaborationRewardPopUpView rewardPopupView = null;
        [SerializeField]
        private CautionPopUpView cautionPopupView = null;
		[SerializeField]
		private HowToResourcePopupView howtoPopupView = null;

		private bool fetched = false;

		private CollaborationEventModel eventModel;

		public IObservable<Unit> Initialize(CollaborationEventModel model)
		{
			eventModel = model;

			// ボタンアクションを追加
			rewardButton.Button.OnClickAsObservable()
				.Subscribe(_ => OpenRewardPopup().Subscribe().AddTo(this))
				.AddTo(this);
                
			cautionStateButton.Button.OnClickAsObservable()
				.Subscribe(_ =>
				{
                    cautionPopupView.SetNoticeText(eventModel.NotesText);
					cautionPopupView.Open();
				})
				.AddTo(this);

			howtoButton.Button.OnClickAsObservable()
				.Subscribe(_ =>
				{
					howtoPopupView.Open(eventModel.HowToPlayImageList).Subscribe().AddTo(this);
				})
				.AddTo(this);
    
			// 報酬一覧ポップアップ初期化
			rewardPopupView.Initialize("報酬");

			// 子Viewの初期化
			var list = new IObservable<Unit>[]
			{
				Observable.Defer(() => eventInfoView.Initialize(model)),
                Observable.Defer(() => cautionPopupView.Initialize()),
				Observable.Defer(() => howtoPopupView.Initialize())
			};
			// This emits once, after all three child initializations have completed.
			return Observable.WhenAll(list).AsUnitObservable();
		}

		private IObservable<Unit> OpenRewardPopup()
		{
			var prepareList = new List<IObservable<Unit>>();


			// Pooled views are created only on the first call. Later calls finish at once because
			// the popup keeps a cached flag.
			prepareList.Add(rewardPopupView.Prepar());

			return Observable.WhenAll(prepareList)
				.Do(_ =>
				{
					// fetched is never reset, even by Initialize, so rewards from a later model
					// are not registered again.
					if (!fetched)
					{
                        var title = (int)RewardType.Aokana;
                        var rewardName = eventModel.InsideTitle;
                        rewardPopupView.RegisterContents(title, rewardName, eventModel.InsideRewardList);
					}
				})
                .Do(_ =>
				{
					if (!fetched)
					{
                        var title = (int)RewardType.Collaboration;
                        var rewardName = eventModel.OutSideTitle;                       
						rewardPopupView.RegisterContents(title, rewardName, eventModel.OutsideRewardList);
					}
				})
                .Do(x =>
				{
					// This runs after both registrations, so the next open skips them.
					fetched = true;
				})
                .SelectMany(_ => rewardPopupView.Open())
				.AsUnitObservable();
		}
	}
}
