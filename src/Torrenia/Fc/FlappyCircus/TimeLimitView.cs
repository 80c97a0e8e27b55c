/*
 * Displays the remaining time as minutes and seconds. It shows the model's TimeLimit when a stage
 * is set up and each value from time updates, and stays hidden until Open plays SlideIn.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UnityEngine.EventSystems;
using UniRx.Triggers;
using Extensions;
using Torrenia.Fc.FlappyCircus;

namespace Torrenia.Fc.FlappyCircus
{
	public class TimeLimitView : MonoBehaviour
	{
		[SerializeField] Text timeText;
		[SerializeField] global::Modules.Effect.EffectController effectController;


		public void Initialize(FlightTrainingModel model)
		{

			model.OnSetupStageAsObservable()
				.Subscribe (_ => {
					UpdateTimeText (model.TimeLimit);
				}).AddTo (this);

			model.OnUpdateTimeAsObservable()
				.Subscribe (x => {
					UpdateTimeText (x);
				}).AddTo (this);

			this.gameObject.SetActive (false);
			EffectManager.Register (this.effectController);
		}

		void UpdateTimeText(float time)
		{
			var s = TimeSpan.FromSeconds (time);
			// Minutes and Seconds are components of the span, so 3725 s shows 02:05 because the
			// hour is dropped, and fractions of a second are cut off.
			this.timeText.text = string.Format ("{0:D2}:{1:D2}", s.Minutes, s.Seconds);
		}

		public IObservable<Unit> Open()
		{
			this.gameObject.SetActive (true);
			return this.effectController.Play ("SlideIn");
		}
	}
}
