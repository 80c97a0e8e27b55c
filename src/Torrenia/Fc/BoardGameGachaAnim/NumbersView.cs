/*
 * Shows a three-digit roll counter built from NumberChange digits. Initialize places a foreground
 * and a background digit under each of the ones, tens and hundreds parents. ChangeRandomNumber
 * flickers random values until IsRotation is cleared from outside, and ConfirmAdvanceNumber
 * flashes decoy values before the decided number. NumEffectPlay then shows that number on the
 * background digits and plays their effect. NumConfirm splits a value into digits, and
 * NumChangeAlpha fades the foreground set unless isSkip is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc;
using Extensions;
using UniRx;

namespace Torrenia.Fc.BoardGameGachaAnim
{
	public class NumbersView : MonoBehaviour
	{
		private bool isRotation = false;
		public bool IsRotation
		{
			get { return isRotation; }
			set { isRotation = value; }
		}

		public bool isSkip { get; set; }

		[SerializeField]
		private GameObject numParent0;
		[SerializeField]
		private GameObject numParent10;
		[SerializeField]
		private GameObject numParent100;

		[SerializeField]
		private GameObject numPrefab;//数字のオブジェクト

		//7セグ白背景
		[SerializeField]
		private GameObject numBGPrefab;

		List<NumberChange> numbers;
		List<NumberChange> numbersBG;

		public void Initialize()
		{
			isSkip = false;
			numbers = new List<NumberChange>();
			numbersBG = new List<NumberChange>();

			// Index 0 is the ones digit, 1 the tens and 2 the hundreds; NumConfirm and
			// NumEffectPlay rely on this order.
			numbers.Add(numParent0.Instantiate<NumberChange>(numPrefab, false));
			numbers.Add(numParent10.Instantiate<NumberChange>(numPrefab, false));
			numbers.Add(numParent100.Instantiate<NumberChange>(numPrefab, false));
			foreach (var num in numbers)
			{
				num.Initialize();
			}

			numbersBG.Add(numParent0.Instantiate<NumberChange>(numBGPrefab, false));
			numbersBG.Add(numParent10.Instantiate<NumberChange>(numBGPrefab, false));
			numbersBG.Add(numParent100.Instantiate<NumberChange>(numBGPrefab, false));

			foreach (var num in numbersBG)
			{
				num.Initialize();
			}


		}

		public IEnumerator ChangeRandomNumber()
		{
			isRotation = true;

			//自動追尾機能SE
			SingletonMonoBehaviour<SoundManager>.Instance.playLoopSE( DefsSound.LoopSE.se_036 );

			while (isRotation)
			{
				System.Random ran = new System.Random();
				// Next(999) returns 0 to 998, so the shown value is 1 to 999. Each cycle shows it
				// for 0.05 seconds and hides it for 0.01 seconds.
				int num = ran.Next(999) + 1;

				NumConfirm(num);
				NumChangeAlpha(0.7f);
				yield return new WaitForSeconds(0.05f);
				NumChangeAlpha(0);
				yield return new WaitForSeconds(0.01f);

				// 設置完了時SE強制停止
				if ( isSkip == true )
				{
					// Once isSkip is set, the loop SE is stopped on every cycle, but the loop
					// itself keeps running until IsRotation is false.
					SingletonMonoBehaviour<SoundManager>.Instance.stopLoopSE();
				}
			}
		}

		/// <summary>
		/// 最終決定出目
		/// </summary>
		public IEnumerator ConfirmAdvanceNumber(int decisionNum, bool loop)
		{
			int count = 0;//出目回数?

			// With loop true, two decoy values from 0 to 999 each flash for 0.3 seconds before the
			// decided one. With loop false, the decided number is shown straight away.
			while(loop)
			{
				System.Random ran = new System.Random();
				int num = ran.Next(1000);
				if(count < 2)
				{
					NumConfirm(num);
				}

				//自動追尾機能SE
				SingletonMonoBehaviour<SoundManager>.Instance.playLoopSE( DefsSound.LoopSE.se_036 );
				yield return new WaitForSeconds(0.05f);
				SingletonMonoBehaviour<SoundManager>.Instance.stopLoopSE();

				NumChangeAlpha(0.7f);
				yield return new WaitForSeconds(0.3f);
				NumChangeAlpha(0);
				yield return new WaitForSeconds(0.15f);
				count++;

				if(count >= 2)
				{
					loop = false;
					break;
				}	
			}

			NumConfirm(decisionNum);

			//自動追尾機能SE
			SingletonMonoBehaviour<SoundManager>.Instance.playLoopSE( DefsSound.LoopSE.se_036 );
			yield return new WaitForSeconds(0.05f);
			SingletonMonoBehaviour<SoundManager>.Instance.stopLoopSE();

			NumChangeAlpha(0.7f);
			yield return new WaitForSeconds(0.3f);
			NumChangeAlpha(0);
			yield return new WaitForSeconds(0.15f);
			// Alpha 1 leaves the decided number fully visible after the last flash.
			NumChangeAlpha(1);

			//再停止回数確定!
			SingletonMonoBehaviour<SoundManager>.Instance.playSE( DefsSound.SE.se_044 );
			NumEffectPlay(decisionNum);
		}

		/// <summary>
		/// ナンバーを渡された数字にする
		/// </summary>
		/// <param name="num">確定させたい数字</param>
		private void NumConfirm(int num)
		{
			int decisionNum = num;

			for (int i = 0; i < numbers.Count; i++)
			{
				// Digits are taken ones first, and a zero with nothing left above it becomes 10,
				// which blanks the digit. For example, 42 shows 2, 4 and blank, and 0 leaves all
				// three blank. Values above 999 show only their lowest three digits.
				int digit = decisionNum % 10;
				decisionNum = decisionNum / 10;
				if (decisionNum == 0 && digit == 0)
				{
					numbers[i].ChangeNumber(10);
				}
				else
				{
					numbers[i].ChangeNumber(digit);
				}		
			}
		}

		private void NumEffectPlay(int num)
		{
			int decisionNum = num;

			for (int i = 0; i < numbersBG.Count; i++)
			{
				int digit = decisionNum % 10;
				decisionNum = decisionNum / 10;
				if (decisionNum == 0 && digit == 0)
				{
					numbersBG[i].ChangeNumber(10);
				}
				else
				{
					numbersBG[i].ChangeNumber(digit);
				}

				// Each background digit needs an EffectController component. The three "NumEffect"
				// plays start together and are not waited on.
				StartCoroutine(numbersBG[i].GetComponent<global::Modules.Effect.EffectController>().Play("NumEffect").ToYieldInstruction());
			}
		}

		private void NumChangeAlpha( float alpha )
		{
			for (int i = 0; i < numbers.Count; i++)
			{
				// While isSkip is set the fade is skipped, so the digits keep their last alpha.
				if( isSkip == false )
				{
					numbers[ i ].ChangeAlpha( alpha );
				}
			}
		}
	}
}
