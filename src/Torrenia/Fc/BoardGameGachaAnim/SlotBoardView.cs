/*
 * Runs the slot that reveals how far the board-game piece moves. Initialize wires the stop button
 * and sets up NumbersView, and Prepare takes the result model. SlotStart spins until the button
 * stops it and then shows the base count. ReSlotStart plays the magnification cut-in and reveals
 * the full progress count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Torrenia.Fc;
using Extensions;
using UniRx;
using System.Collections.Generic;

namespace Torrenia.Fc.BoardGameGachaAnim
{
	public class SlotBoardView : MonoBehaviour
	{
		[SerializeField]
		private NumbersView numbersView;

		[SerializeField]
		private ButtonExtension slotStopButton;

		[SerializeField]
		private GameObject boardOnTextObj;


		//進行数カウントinフォロー
		[SerializeField]
		private global::Modules.Effect.EffectController cutInAnim;

		[SerializeField]
		private Text cutInText;

		BoardGameGachaAnimModel animModel;
		int moveCnt;

		public void Initialize()
		{
			animModel = new BoardGameGachaAnimModel();

			//スロット停止ボタン
			slotStopButton.Button.OnClickAsObservable().Subscribe(_ =>
				{
					SlotStop();
				})
				.AddTo(this);

			numbersView.Initialize();
		}

		public IEnumerator Prepare(BoardGameGachaAnimModel model)
		{
			animModel = model;
			if(animModel != null)
			{
				// moveCnt is the progress count after the magnification is applied; SlotStart
				// divides it back down.
				moveCnt = animModel.ResultInfo.ProgressCnt;

				string mag = animModel.ResultInfo.Magnification.ToString();

				// The cut-in label shows the magnification in red using rich-text color tags.
				cutInText.text = "進行数" + "<color=#ff0000>" + mag + "</color>" + "倍";
			}

			yield return null;
		}


		public IEnumerator SlotStart()
		{
			// This is integer division, so ProgressCnt 12 with Magnification 3 shows 4 first. A
			// Magnification of 0 throws DivideByZeroException.
			int cnt = moveCnt / animModel.ResultInfo.Magnification;

			slotStopButton.SetActive(true);

			yield return numbersView.ChangeRandomNumber();
			yield return numbersView.ConfirmAdvanceNumber(cnt, true);

			//ボード上
			boardOnTextObj.SetActive(true);
		}

		public IEnumerator ReSlotStart()
		{
			boardOnTextObj.SetActive(false);

			cutInAnim.SetActive(true);

			SingletonMonoBehaviour<SoundManager>.Instance.playSE( DefsSound.SE.se_043 );

			yield return cutInAnim.Play("CutIn").ToYieldInstruction();

			cutInAnim.SetActive(false);
			yield return numbersView.ConfirmAdvanceNumber(moveCnt, false);

			//ボード上
			boardOnTextObj.SetActive(true);
		}


		/// <summary>
		/// 回転を止める
		/// </summary>
		private void SlotStop()
		{
			// Clearing IsRotation ends the ChangeRandomNumber loop after its current cycle, which
			// lets SlotStart continue.
			numbersView.IsRotation = false;
			slotStopButton.SetActive(false);
		}

		//スキップ
		public void Skip()
		{
			numbersView.isSkip = true;
		}

	}
}
