/*
 * Shows stamina, experience, the manual item count and GachaPt from the model's user status
 * updates. Each update sets the ranges and values of the two GaugeUpdater instances. Their value
 * events then rewrite each label as "current / max" using whole numbers. Experience is shown
 * within the current level. For example, Exp 150, LevelExp 100 and NextExp 300 display as 50 /
 * 200. When the exp gauge asks for its next value, its range is reset to the current level's span,
 * it snaps to 0 and then animates to the in-level experience.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System;

namespace Torrenia.Fc.Communication {
	public class CommunicationHeaderView : View<CommunicationQuestModel> {
        [SerializeField]
        private GaugeUpdater staminaGauge;

        [SerializeField]
        private GaugeUpdater expGauge;

        [SerializeField]
        private Image ticketImage;

        [SerializeField]
        private Text manualValue;

        [SerializeField]
        private Text friendPointValue;

		public override void Initialize(CommunicationQuestModel model) {
			base.Initialize(model);

            model.OnUpdateUserStatusAsObservable()
                .Subscribe(x => OnUpdateUserStatus(x))
                .AddTo(this);

            // Runs on every value change, including each step of an animated SetValue, so the
            // label follows the bar.
            this.staminaGauge.OnUpdateValueAsObservable()
                .Subscribe(_ => {
                    this.staminaGauge.ValueText.text = string.Format("{0} / {1}", (int)this.staminaGauge.CurrentValue.Value, (int)this.staminaGauge.MaxValue);
                })
                .AddTo(this);

            this.expGauge.OnUpdateValueAsObservable()
                .Subscribe(_ => {
                    this.expGauge.ValueText.text = string.Format("{0} / {1}", (int)this.expGauge.CurrentValue.Value, (int)this.expGauge.MaxValue);
                })
                .AddTo(this);

            // Rebuilt from model.UserStatusInfo at the time the gauge asks for it, not from the
            // last status event.
            this.expGauge.OnRequireNextValueAsObservable()
                .Subscribe(_ => {
                    var exp     = model.UserStatusInfo.Exp - model.UserStatusInfo.LevelExp;
                    var nextExp = model.UserStatusInfo.NextExp - model.UserStatusInfo.LevelExp;

                    this.expGauge.SetRange(0, nextExp);

                    // The gauge jumps to 0 at once, and the animated fill to exp starts only after
                    // that.
                    this.expGauge
                        .SetValue(0, true)
                        .SelectMany(this.expGauge.SetValue(exp, false))
                        .Subscribe()
                        .AddTo(this);
                })
                .AddTo(this);
		}

        /// <summary>
        /// Prepar only swaps in the item sprite; the counts come from status updates.
        /// </summary>
        public override IObservable<Unit> Prepar() {
			this.ticketImage.sprite = model.ManualItemSprite;
            return Observable.ReturnUnit();
        }

        /// <summary>
        /// The exp range and value are both offset by LevelExp, so the bar covers only the current
        /// level.
        /// </summary>
        void OnUpdateUserStatus(UserStatusInfo info) {
            this.staminaGauge.SetRange(0, info.ActionMax);
            this.staminaGauge.SetValueOverflow(info.ActionPt, false).Subscribe().AddTo(this);
            this.expGauge.SetRange(0, info.NextExp - info.LevelExp);
            this.expGauge.SetValue(info.Exp - info.LevelExp, false).Subscribe().AddTo(this);
            this.manualValue.text = info.EventItem.ToString();
            this.friendPointValue.text = info.GachaPt.ToString();
        }
    }
}
