/*
 * Shows the player's speed as two gauges, one for normal time and one for bonus time. Every speed
 * update feeds both gauges, and the one that does not match IsBonusTime is driven to 0. A bonus
 * state change plays the window rotation and, on entering bonus, a flash. Which gauge object is
 * visible changes only in SetActiveObject, which Initialize calls once.
 */
using System;
using System.Collections;
using UnityEngine;
using Torrenia.Fc.FlappyCircus;
using Extensions;
using UniRx;


namespace Torrenia.Fc.FlappyCircus
{
	public class SpeedStatusView : MonoBehaviour
	{
		[SerializeField] SpeedStatusViewItem normalGaugeView;
		[SerializeField] SpeedStatusViewItem bonusGaugeView;
		[SerializeField] GameObject normalGaugeObj;
		[SerializeField] GameObject bonusGaugeObj;
		[SerializeField] global::Modules.Effect.EffectController animationWindow;
		[SerializeField] global::Modules.Effect.EffectController animationFlash;
		
		FlightTrainingModel model;

		public void Initialize(FlightTrainingModel model)
		{
			this.model = model;
			normalGaugeView.Initialize ();
			bonusGaugeView.Initialize ();

			this.model.Player.OnUpdateSpeedAsObservable ()
				.Subscribe (x => {
					UpdateNormalSpeedGauge (x);
					UpdateBonusSpeedGauge (x);
				}).AddTo (this);

			this.model.OnChangeBonusStateAsObservable ()
				.Subscribe (x => {
					StartAnimation (x);
				}).AddTo (this);

			animationFlash.SetActive (false);
			SetActiveObject ();

		}

		void UpdateNormalSpeedGauge(float value)
		{
			float maxValue = !model.IsBonusTime ? model.Player.SpeedMax : model.Player.SpeedMax * model.PlayerEditParams.bonus_spped_max_amount;

			// 基礎速度が0になっている前提
			float gaugeMaxValue = maxValue - model.Player.BaseSpeed;
			// Normalises the speed over BaseSpeed to maxValue; for example, BaseSpeed 2, SpeedMax
			// 12 and speed 7 give 5 / 10 = 0.5. Results above 1 are passed on to the gauge item as
			// they are.
			float gaugeValue = (value - model.Player.BaseSpeed) / gaugeMaxValue;
			if (!model.IsBonusTime) {
				normalGaugeView.ActiveGaugeImage (gaugeValue);
			} else {
				normalGaugeView.ActiveGaugeImage (0f);
			}

		}

		void UpdateBonusSpeedGauge(float value)
		{
			// Bonus time raises the top speed by bonus_spped_max_amount; for example, BaseSpeed 0,
			// SpeedMax 10, amount 1.5 and speed 9 give 9 / 15 = 0.6.
			float maxValue = model.Player.SpeedMax * model.PlayerEditParams.bonus_spped_max_amount;
			float gaugeMaxValue = maxValue - model.Player.BaseSpeed;
			float gaugeValue = (value - model.Player.BaseSpeed) / gaugeMaxValue;
			if (model.IsBonusTime) {
				bonusGaugeView.ActiveGaugeImage (gaugeValue);
			} else {
				bonusGaugeView.ActiveGaugeImage (0f);
			}

		}

		void StartAnimation(bool isBonus)
		{
			StartCoroutine(StartAnimationInternal(isBonus));
		}

		IEnumerator StartAnimationInternal(bool isBonus)
		{
			// The rotation plays on every state change, and the flash is hidden again when leaving
			// bonus.
			yield return animationWindow.Play ("Rotate").ToYieldInstruction();
			if (isBonus) {
				animationFlash.SetActive (true);
				yield return animationFlash.Play("Flash").ToYieldInstruction();
			} else {
				animationFlash.SetActive (false);
			}
		}

		public void SetActiveObject()
		{
		normalGaugeObj.SetActive (!model.IsBonusTime);
		bonusGaugeObj.SetActive (model.IsBonusTime);
		}

	}
}
