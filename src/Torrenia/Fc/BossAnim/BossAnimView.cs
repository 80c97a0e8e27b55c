/*
 * Coordinates the two phases of the boss animation. Initialize sets up the battle view and then
 * the result view, and wires the skip button to jump straight to the result scene transition.
 * StartAnimation waits for the battle sequence, switches cameras, hides skip, then plays the
 * result sequence. It needs Initialize to have run with a model first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.BossAnim
{
	/// <summary>
	/// BossAnimのView全体
	/// </summary>
	public class BossAnimView : MonoBehaviour
	{
		// 戦闘開始
		[SerializeField]
		private GameObject battleCamera;
		// 戦闘終了
		[SerializeField]
		private GameObject resultCamera;
		[SerializeField]
		private BattleAnimationView battleAnimationView;
		[SerializeField]
		private ResultAnimationView resultAnimationView;
		[SerializeField]
		private ButtonExtension skipButton;

		private BossAnimModel bossAnimModel;


		/// <summary>
		/// 初期化処理
		/// </summary>
		public IEnumerator Initialize(BossAnimModel model)
		{
			bossAnimModel = model;
			
			if (bossAnimModel != null) {
				yield return StartCoroutine (battleAnimationView.Initialize (bossAnimModel));
				yield return StartCoroutine (resultAnimationView.Initialize (bossAnimModel));

				// Skipping calls the same transition the result screen's final tap uses.
				// AddTo(this) ends the subscription when this object is destroyed.
				this.skipButton.Button.OnClickAsObservable ()
					.Subscribe ((Unit _) => {
						resultAnimationView.TouchMoveScene ();
					})
					.AddTo (this);
			}
			// 一応
			yield return null;
		}


		/// <summary>
		/// ボスアニメ再生
		/// </summary>
		public IEnumerator StartAnimation()
		{
			// バトルアニメーション
			yield return battleAnimationView.PlayBattleAnimation().ToYieldInstruction();
			// The skip button is hidden once the battle sequence ends, so skip is only available
			// during the battle phase.
			battleCamera.SetActive (false);			// 戦闘の視点を削除
			skipButton.gameObject.SetActive(false);	// スキップボタンの削除

			// 結果のアニメーション
			resultCamera.SetActive (true);			// リザルト画面の視点を反映
			yield return resultAnimationView.PlayResultAnimation().ToYieldInstruction();
		}
	}
}
