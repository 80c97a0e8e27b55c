/*
 * Virtual scroll of event banners whose contents are read live from the quest model, so Initialize
 * must run before Contents is read. The view refreshes the list and its empty message whenever the
 * model reports a quest type change. It also hands the model to each item view as that item is
 * created. Slide calls are passed on to the list's animation.
 */
using System;
using Extensions;
using UnityEngine;
using UnityEngine.UI;
using Modules.UI.VirtualScroll;
using UniRx;

namespace Torrenia.Fc.QuestSelection {
	public class EventScrollView : VirtualScroll<EventInfo> {
		[SerializeField]
		private Text _emptyContentsText;
		[SerializeField]
		private QuestListAnimation _animation;

		private QuestModel _questModel;

		protected override EventInfo[] Contents {
			get {
				return _questModel.GetEventChapterInfos();
			}
		}

		public IObservable<Unit> Initialize(QuestModel questModel) {
			_questModel = questModel;

			_questModel.OnUpdateQuestTypeAsObservable()
				.Subscribe(_ => {//メッセージ
					// The empty message's visibility follows the current contents before the
					// visible items are refreshed.
					UnityUtility.SetActive(this._emptyContentsText.gameObject, this.Contents.IsEmpty());
					this.UpdateContents()
						.Subscribe()
						.AddTo(this);
				})
				.AddTo(this);

			OnCreateItemAsObservable()
				.Subscribe(x => {
					var item = UnityUtility.GetComponent<EventScrollItemView>(x);
					item.setModel(_questModel);
				})
				.AddTo(this);
			// Sets the empty message for the initial contents.
			UnityUtility.SetActive(_emptyContentsText.gameObject.gameObject, Contents.IsEmpty());
			return SetupContents();
		}

		/// <summary>
		/// 左右のアイテムを画面外に飛ばす
		/// </summary>
		/// <param name="isLeft"></param>
		public void nowSelectOutSide(bool isLeft) {
			_animation.nowSelectOutSide(isLeft);
		}

		/// <summary>
		/// 左右のアイテムを画面内に入れる
		/// </summary>
		/// <param name="isLeft"></param>
		public void moveInSide(bool isLeft) {
			if (isLeft) {
				_animation.moveInSideLeft();
			}
			else {
				_animation.moveInSideRight();
			}
		}

		/// <summary>
		/// 左右のアイテムを画面外に飛ばす
		/// </summary>
		/// <param name="isLeft"></param>
		public void moveOutSide(bool isLeft) {
			if (isLeft) {
				_animation.moveOutSideLeft();
			}
			else {
				_animation.moveOutSideRight();
			}
		}
	}
}
