/*
 * One event banner in the scroll: it shows the banner sprite for its event id and, when tapped,
 * tells the quest model to move on to that event's next list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Modules.UI;
using UniRx;

namespace Torrenia.Fc.QuestSelection {
	public class EventScrollItemView : VirtualScrollItem<EventInfo> {
		[SerializeField]
		private Image _bannerImage;
		[SerializeField]
		private Button _button;

		private QuestModel _questModel;
		private EventInfo _eventInfo;

		/// <summary>
		/// 初期化（未使用）
		/// </summary>
		/// <returns></returns>
		public override IObservable<Unit> Initialize() {
			return Observable.ReturnUnit();
		}

		protected override void UpdateContents(EventInfo content) {
			_eventInfo = content;
			setImage(_eventInfo);
		}

		/// <summary>
		/// モデル設定
		/// </summary>
		/// <param name="model"></param>
		public void setModel(QuestModel model) {
			// The guard wires the click only once per item, and the click reads whichever event
			// UpdateContents set most recently.
			if (this._questModel == null) {
				this._questModel = model;
				this._button.OnClickAsObservable().Subscribe(_ => {
					this._questModel.changeEventNextList(this._eventInfo);
				}).AddTo(this);
			}
		}
        
		/// <summary>
		/// 画像設定
		/// </summary>
		/// <param name="_eventInfo"></param>
		private void setImage(EventInfo _eventInfo) {
			_bannerImage.sprite = CommonObject.Instance._QuestBannerAssetBundleManager.getSprite(_eventInfo._id);
		}
	}
}
