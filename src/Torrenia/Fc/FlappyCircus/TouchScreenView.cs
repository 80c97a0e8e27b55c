/*
 * Turns on-screen button presses and keyboard keys into player actions. Pointer down and up set
 * the pressed state under the key codes from GameEditParams, so each button and its key share one
 * entry. Every game status or bonus state change clears that state. Each frame while control is
 * enabled, keyboard state is merged in and the accelerate and ascend actions run.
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
	public class TouchScreenView : MonoBehaviour
	{
		[SerializeField] Button ascentButton;
		[SerializeField] Button acceleButton;

		InputState inputState = new InputState();
		KeyCode ascentKeyCode;
		KeyCode acceleKeyCode;

		FlightTrainingModel model;

		public void Initialize(FlightTrainingModel model)
		{
			this.model = model;
			ascentKeyCode = model.GameEditParams.ascentKeyCode;
			acceleKeyCode = model.GameEditParams.acceleKeyCode;
			model.OnChangeGameStatusAsObservable ()
				.Subscribe (_ => {
					this.inputState.Clear();
				}).AddTo (this);

			model.OnChangeBonusStateAsObservable ()
				.Subscribe (_ => {
					this.inputState.Clear();
				})
					.AddTo (this);

			ascentButton.OnPointerDownAsObservable ()
				.Subscribe (_ => {
					inputState.Current [ascentKeyCode] = true;
				}).AddTo (this);

			ascentButton.OnPointerUpAsObservable ()
				.Subscribe (_ => {
					inputState.Current [ascentKeyCode] = false;
				}).AddTo (this);

			acceleButton.OnPointerDownAsObservable ()
				.Subscribe (_ => {
					inputState.Current [acceleKeyCode] = true;
				}).AddTo (this);

			acceleButton.OnPointerUpAsObservable ()
				.Subscribe (_ => {
					inputState.Current [acceleKeyCode] = false;
				}).AddTo (this);

		}
		void Update()
		{
			// Update can run before Initialize has set the model.
			if (model == null) return;
			if (!model.CurrentFlags.ControlEnable) return ;
			inputState.SetKeyboardState (ascentKeyCode);
			inputState.SetKeyboardState (acceleKeyCode);

			// アクセルを踏んでいるか
			inputState.UpdateInput (acceleKeyCode, null, null, () => model.Player.Accele());

			// 上昇したか
			if(inputState.UpdateInput (ascentKeyCode, null, null, () => model.Player.Ascent()))
			{ 
				// Only an ascent input that UpdateInput reports as true counts as a user input
				// here; accelerating alone does not.
				model.Player.ChangeUserInput ();
			}
		}
	}
}
