/*
 * Shows the communication level, the exp gauge, the fever effect and the fever countdown.
 * OnFetchQuestData fills everything in at once. A training or communication result stores the new
 * CommunicationInfo, keeps the previous Exp and saves a deferred sequence in executer. The
 * animation runs only when Execute's observable is subscribed, not when the event arrives. The
 * sequence shows the "+N" gain, fills the gauge and then applies the fever state. When the gauge
 * asks for its next value, the range moves to the new level and the level-up effect plays. That
 * effect's animation events then update the level label and drive levelEffect.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine.UI;
using Extensions;
using Modules.Effect;

namespace Torrenia.Fc.Communication {

	public class CommunicationInfoView : View<CommunicationQuestModel> {
		[SerializeField]
		private GaugeUpdater gaugeUpdater;

		[SerializeField]
		private Text feverTimeText;

		[SerializeField]
		private EffectController feverEffect;

		[SerializeField]
		private Text levelText;

		[SerializeField]
		private Text nextLevelText;

		[SerializeField]
		private EffectController levelEffect;

		[SerializeField]
		private EffectController levelupEffect;

		[SerializeField]
		private EffectController addExpEffect;

		[SerializeField]
		private Text addExpText;

		/// <summary>
		/// The most recent result's sequence is stored here; before any result arrives, Execute
		/// completes at once.
		/// </summary>
		private IObservable<Unit> executer;

		private CommunicationInfo communicationInfo;

		/// <summary>
		/// Stays null until a second CommunicationInfo arrives, so the first info never shows a
		/// gain.
		/// </summary>
		private int? prevExp;

		public override void Initialize(CommunicationQuestModel model) {
			base.Initialize(model);

			gaugeUpdater
				.OnRequireNextValueAsObservable()
				.Subscribe(_ => {
					// Below the maximum level, the range moves to the new level's span. For
					// example, Exp 250, BaseExp 200 and NextExp 400 give a range of 0..200, and
					// the gauge snaps to 0 and then animates to 50.
					if (this.communicationInfo.Level < model.MaxCommunicationLevel)
					{
						var exp = this.communicationInfo.Exp - this.communicationInfo.BaseExp;
						var nextExp = this.communicationInfo.NextExp - this.communicationInfo.BaseExp;

						this.gaugeUpdater.SetRange(0, nextExp);
						this.gaugeUpdater.SetValue(0, true)
							.SelectMany(this.gaugeUpdater.SetValue(exp, false))
							.Subscribe()
							.AddTo(this);

                        UpdateGaugeValue();
					}
					else if (this.communicationInfo.Level == model.MaxCommunicationLevel)
					{
						// At the maximum level, the gauge is shown full at once, with BaseExp used
						// as both the range and the value.
						this.gaugeUpdater.SetRange(0, this.communicationInfo.BaseExp);
						this.gaugeUpdater.SetValue(this.communicationInfo.BaseExp, true).Subscribe().AddTo(this);
                        UpdateGaugeValue();
					}
					// The level-up effect plays on every request, including levels above
					// MaxCommunicationLevel where neither branch runs.
					PlayLevelupEffect(this.communicationInfo.Level).Subscribe().AddTo(this);
				})
				.AddTo(this);

            gaugeUpdater.OnUpdateValueAsObservable()
				.Subscribe(x=> UpdateGaugeValue())
				.AddTo(this);

            levelupEffect.OnAnimEventAsObservable()
                .Subscribe(x => {
                    // The level label changes only at the effect's "Show Start" event, so the new
                    // number appears partway through the animation.
                    if (x == "Show Start")
                    {
                        this.levelText.text = this.communicationInfo.Level.ToString();
                        this.levelEffect.Play("Show").Subscribe().AddTo(this);
                    }
                    if (x == "FadeOut Start")
                    {
                        this.levelEffect.Play("FadeOut").Subscribe().AddTo(this);
                    }
            })
            .AddTo(this);

            model.OnFetchQuestDataAsObservable()
				.Subscribe(x => OnFetchQuestData(x))
				.AddTo(this);

            model.OnAfterTrainingAsObservable()
				.Subscribe(x => OnAfterTraining(x))
				.AddTo(this);

            model.OnAfterCommunicationAsObservable()
				.Subscribe(x => OnAfterCommunication(x))
                .AddTo(this);
			
	        model.OnUpdateFeverTimeAsObservable()
	            .Subscribe(x => UpdateFeverTime(x))
	            .AddTo(this);

	        UnityUtility.SetActive(this.gameObject, true);
		}

		/// <summary>
		/// Returning the stored observable lets the caller wait for the exp and fever animations.
		/// </summary>
		public override IObservable<Unit> Execute() {
			return executer != null ? executer : Observable.ReturnUnit();
		}

	    public override IObservable<Unit> Open() {
            // levelEffect "Show" starts only after the base Open completes.
            return base.Open().SelectMany(this.levelEffect.Play("Show"));
        }

        private void UpdateCommunicationInfo(CommunicationInfo info) {
            // Exp is captured from the old info before it is replaced; it is null if there was no
            // earlier info.
            this.prevExp = this.communicationInfo != null ? (int?)this.communicationInfo.Exp : null;
            this.communicationInfo = info;
        }

        private void OnFetchQuestData(TrainingResultInfo resultInfo) {
            levelText.text = resultInfo.CommunicationInfo.Level.ToString();
			UpdateCommunicationInfo(resultInfo.CommunicationInfo);
            // The first load fills the gauge immediately and does not animate.
            UpdateCommunicationExpGauge(true).Subscribe().AddTo(this);
			UpdateGaugeValue();
			SetFeverEffect(model.FeverState).Subscribe().AddTo(this);
        }

		private void OnAfterTraining(TrainingResultInfo resultInfo) {
            UpdateCommunicationInfo(resultInfo.CommunicationInfo);
            // Defer starts a new coroutine for each subscription to executer.
            executer = Observable.Defer(() => ExecuteAfterTraining(resultInfo).ToObservable());
		}
		
		private void OnAfterCommunication(CommunicateResultInfo resultInfo) {
            UpdateCommunicationInfo(resultInfo.CommunicationInfo);
            executer = Observable.Defer(() => ExecuteAfterCommunication(resultInfo).ToObservable());
		}

		private IEnumerator ExecuteAfterTraining(TrainingResultInfo resultInfo) {
			// With a level-up, this label is left alone; the levelup effect's "Show Start" event
			// sets it instead.
			if (!this.communicationInfo.IsLevelup) {
				levelText.text = this.communicationInfo.Level.ToString();
			}

			// For example, prevExp 120 and Exp 150 show "+30"; an equal or lower Exp shows
			// nothing.
			if (this.prevExp.HasValue && this.prevExp.Value < this.communicationInfo.Exp)
			{
				this.addExpText.text = string.Format("+{0}", (this.communicationInfo.Exp - this.prevExp.Value));
				yield return this.addExpEffect.Play("MoveUp").ToYieldInstruction();
			}

			// The gauge fill starts after the gain effect, and the fever effect starts after the
			// fill.
			yield return UpdateCommunicationExpGauge().ToYieldInstruction();
			yield return SetFeverEffect(model.FeverState).ToYieldInstruction();
		}

		private IEnumerator ExecuteAfterCommunication(CommunicateResultInfo resultInfo) {
			if (this.prevExp.HasValue && this.prevExp.Value < this.communicationInfo.Exp)
			{
				this.addExpText.text = string.Format("+{0}", (this.communicationInfo.Exp - this.prevExp.Value));
				yield return this.addExpEffect.Play("MoveUp").ToYieldInstruction();
			}

			yield return UpdateCommunicationExpGauge().ToYieldInstruction();
			yield return SetFeverEffect(model.FeverState).ToYieldInstruction();
		}

		private IObservable<Unit> PlayLevelupEffect(int nextLevel)
		{
			nextLevelText.text = nextLevel.ToString();
			return levelupEffect.Play("FocusIn");
		}

		private IObservable<Unit> UpdateCommunicationExpGauge(bool immediate = false)
		{
			// Experience measured from BaseExp, which is where the current level begins.
			var exp = this.communicationInfo.Exp - this.communicationInfo.BaseExp;

			// At or above the maximum level, the gauge always ends full. After a level-up it
			// animates there; otherwise the range becomes 0..BaseExp and it fills at once.
			if (model.MaxCommunicationLevel <= this.communicationInfo.Level)
			{
				if (this.communicationInfo.IsLevelup) {
					return this.gaugeUpdater.SetValue(this.gaugeUpdater.MaxValue, false);
				}
				else {
					this.gaugeUpdater.SetRange(0, this.communicationInfo.BaseExp);
					return this.gaugeUpdater.SetValue(this.gaugeUpdater.MaxValue, true);
				}
			}

			// On a level-up below the maximum, the gauge fills to the current range's maximum.
			// Moving to the new level's span is done in the OnRequireNextValue handler in
			// Initialize.
			if (this.communicationInfo.IsLevelup) {
				exp = (int)this.gaugeUpdater.MaxValue;
			}
			else {
				this.gaugeUpdater.SetRange(0, this.communicationInfo.NextExp - this.communicationInfo.BaseExp);
			}
			return this.gaugeUpdater.SetValue(exp, immediate);
		}

		private IObservable<Unit> SetFeverEffect(FeverType feverType)
		{
			if (FeverType.Start == feverType)
			{
				return feverEffect.Play("Show");
			}
			else if (FeverType.Finish== feverType)
			{
				// Finish plays "Hide" and then deactivates the effect's object; any state other
				// than Start or Finish returns a unit at once.
				return feverEffect.Play("Hide").Do(_ => UnityUtility.SetActive(feverEffect.gameObject, false));
			}
			else
			{
				return Observable.ReturnUnit();
			}
		}

        private void UpdateGaugeValue() {
            // With no current value, the label is left blank.
            if (gaugeUpdater.CurrentValue != null) {
                this.gaugeUpdater.ValueText.text = string.Format("{0} / {1}", (int)gaugeUpdater.CurrentValue, (int)gaugeUpdater.MaxValue);
            }
            else {
                this.gaugeUpdater.ValueText.text = string.Empty;
            }
        }

		private void UpdateFeverTime(TimeSpan? timeSpan)
		{
			int min = 0;
			int sec = 0;
			if (timeSpan != null) {
				var time = (TimeSpan)timeSpan;
				// Only the minutes and seconds parts are shown, and negative parts become 0. For
				// example, 2 min 7 s gives "02:07", and null gives "00:00".
				min = 0 < time.Minutes ? time.Minutes : 0;
				sec = 0 < time.Seconds ? time.Seconds : 0;
			}
			this.feverTimeText.text = string.Format("{0:D2}:{1:D2}", min, sec);
		}
    }
}
