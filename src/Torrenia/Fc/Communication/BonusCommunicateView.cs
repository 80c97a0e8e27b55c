/*
 * Sends the model's Communication requests from three buttons, using TalkType Talk, Manual and
 * ManualSet. The two manual requests go out only when the model's ConfirmationManualNum check
 * passes, for counts of 1 and 3. The fever-time stream enables the three-count button only while
 * some time remains. The view starts hidden, Prepar copies ManualItemSprite into every image, Open
 * shows it and plays "Bound" on each balloon effect, and Close hides it. Every subscription is
 * tied to this view with AddTo.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Extensions;
using Modules.Effect;

namespace Torrenia.Fc.Communication {
	public class BonusCommunicateView : View<CommunicationQuestModel> {
		[SerializeField]
		private Button talkButton;

		[SerializeField]
		private Button useManualButton;

		[SerializeField]
		private Button useManual3Button;

		[SerializeField]
		private Image[] ticketImages;

		[SerializeField]
		private EffectController[] balloonEffects;

		public override void Initialize (CommunicationQuestModel model) {
			base.Initialize(model);

			talkButton
				.OnClickAsObservable()
				.Subscribe(_ => {
					// The request is subscribed here and tied to this view with AddTo.
					model.Communication(TalkType.Talk).Subscribe().AddTo(this);
				})
				.AddTo(this);

			useManualButton
				.OnClickAsObservable()
				.Subscribe(_ => UseManualCommunication())
				.AddTo(this);

			useManual3Button
				.OnClickAsObservable()
				.Subscribe(_ => UseManualSetCommunication())
				.AddTo(this);

			model.OnUpdateFeverTimeAsObservable()
				.Subscribe(x => OnUpdateFeverTime(x))
				.AddTo(this);

			// Hidden from the start, so nothing shows until Open runs.
			UnityUtility.SetActive(this.gameObject, false);
		}

		public override IObservable<Unit> Prepar () {
			foreach (var i in ticketImages) {
				i.sprite = this.model.ManualItemSprite;
			}
			return Observable.ReturnUnit();
		}

		public override IObservable<Unit> Open () {
			UnityUtility.SetActive(this.gameObject, true);

			foreach (var i in balloonEffects) {
				i.Play("Bound").Subscribe().AddTo(this);
			}

			return Observable.ReturnUnit();
		}

		public override IObservable<Unit> Close () {
			UnityUtility.SetActive(this.gameObject, false);
			return Observable.ReturnUnit();
		}

		private void UseManualCommunication () {
			// A count of 1 is checked before sending a Manual request; if the check fails, nothing
			// is sent.
			if (this.model.ConfirmationManualNum(1)) {
				this.model.Communication(TalkType.Manual).Subscribe().AddTo(this);
			}
		}

		private void UseManualSetCommunication () {
			if (this.model.ConfirmationManualNum(3)) {
				this.model.Communication(TalkType.ManualSet).Subscribe().AddTo(this);
			}
		}

		private void OnUpdateFeverTime (TimeSpan? timeSpan) {
			if (!useManual3Button.IsNull()) {
				// A null span, a zero span or a negative span disables the button; for example,
				// 0.5 ms remaining enables it.
				useManual3Button.interactable = timeSpan.HasValue && 0 < timeSpan.Value.TotalMilliseconds;
			}
		}
	}
}
