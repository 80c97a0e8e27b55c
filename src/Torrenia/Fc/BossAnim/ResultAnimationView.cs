/*
 * Runs the result phase. The enemy image and hand image are shown, and the tap prompt is played;
 * one tap reveals a win or loss clip. A second tap, or the skip button in BossAnimView, moves to
 * the next scene. Win or loss is decided by whether enemyResultHp is at most zero. The two buttons
 * are enabled in turn, so each step can only be triggered after the one before it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Modules.Effect;

namespace Torrenia.Fc.BossAnim
{
	public class ResultAnimationView : MonoBehaviour
	{
		[SerializeField]
		private Image enemyFullBody;
		[SerializeField]
		private Image playerHand;
		[SerializeField]
		private Image battlePointField;
		[SerializeField]
		private EffectController resultAnimation;
		[SerializeField]
		private ButtonExtension touchJudgement;
		[SerializeField]
		private ButtonExtension touchMoveScene;

		private BossAnimModel bossAnimModel;


		public IEnumerator Initialize(BossAnimModel model)
		{
			bossAnimModel = model;
			if (bossAnimModel != null) {
				// 敵の全身画像
				enemyFullBody.sprite = SingletonMonoBehaviour<BossAnimAssetBundle>.Instance.GetBossSprite ();

				// リザルト画面の手
				yield return StartCoroutine (ResourceManager.loadTexture (model.touchHandImg));
				playerHand.sprite = ResourceManager.getSprite(model.touchHandImg);

				// Point画像の色
				battlePointField.color = ChangeToColorFromString (model.playerContrailColor);

				// とりあえず登録しておく
				touchJudgement.Button.OnClickAsObservable ()
					.Subscribe ((Unit _) => {
						TouchJudgement ();
					})
					.AddTo (this);

				touchMoveScene.Button.OnClickAsObservable()
					.Subscribe((Unit _) => {
						TouchMoveScene();
					})
					.AddTo(this);

				// タップ無効
				touchJudgement.gameObject.SetActive(false);
				touchMoveScene.gameObject.SetActive(false);
			}
		}


		/// <summary>
		/// リザルトアニメーション再生
		/// </summary>
		public IObservable<Unit> PlayResultAnimation()
		{
			return PlayResultAnimationInternal ().ToObservable ();
		}
		private IEnumerator PlayResultAnimationInternal()
		{
			yield return resultAnimation.Play ("TouchEntry").ToYieldInstruction();
			touchJudgement.gameObject.SetActive (true);
			yield return resultAnimation.Play ("TouchWait").ToYieldInstruction ();
		}


		/// <summary>
		/// タップしたいとき対象：画面全体
		/// </summary>
		private void TouchJudgement()
		{
			// Hiding the button first stops a second tap from starting the clip twice.
			touchJudgement.gameObject.SetActive (false);
			StartCoroutine (TouchJudgementAnimation());
		}
		private IEnumerator TouchJudgementAnimation()
		{
			if(bossAnimModel.enemyResultHp <= 0)
			{
				// 勝利の場合
				yield return resultAnimation.Play ("TouchSuccess").ToYieldInstruction();
			}else{
				// 敗北の場合
				yield return resultAnimation.Play ("TouchFailed").ToYieldInstruction();
			}
			touchMoveScene.gameObject.SetActive (true);
		}

		/// <summary>
		/// シーン遷移
		/// </summary>
		public void TouchMoveScene()
		{
			// Raid is checked before stage, so a model with both ids non-zero takes the raid path.
			// If both ids are zero, no scene is pushed. A win stores 0 and a loss stores 2 in the
			// matching lose key.
			if(bossAnimModel.enemyResultHp <= 0)
			{
				// 勝ったとき //
				if(this.bossAnimModel.isRaidBossId != 0)
				{
					// レイドボス //
					int win = 0;
					Cache.getInstance().set(DefsCache.QuestAnim.IS_APPEAR_RAIDBOSS, false);
					Cache.getInstance().set(DefsCache.QuestAnim.SELECT_RAIDBOSS_LOSE, win);
					Cache.getInstance().set(DefsCache.QuestAnim.RAID_BOSS_BATTLE_ID, this.bossAnimModel.raidBattleId);
					SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.RaidResult);
				}else if(this.bossAnimModel.isStageBossId != 0)
				{
					// ステージボス //
					int win = 0;
					Cache.getInstance().set(DefsCache.SelectQuest.SELECT_QUEST_ID, 0);
					Cache.getInstance().set(DefsCache.QuestAnim.SELECT_STAGEBOSS_LOSE, win);
					Cache.getInstance().set(DefsCache.QuestAnim.STAGE_BOSS_BATTLE_ID, this.bossAnimModel.stageBattleId);
					SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.QuestResult);
				}
			}else
			{
				// 敗北 //
				if(this.bossAnimModel.isRaidBossId != 0)
				{
					// レイドボス //
					int lose = 2;
					Cache.getInstance().set(DefsCache.QuestAnim.SELECT_RAIDBOSS_LOSE, lose);
					Cache.getInstance().set(DefsCache.QuestAnim.SELECT_RAID_BATTLE_ID, this.bossAnimModel.raidBattleId);
					SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.QuestAnim);
				}else if(this.bossAnimModel.isStageBossId != 0)
				{
					// ステージボス //
					int lose = 2;
					Cache.getInstance().set(DefsCache.QuestAnim.SELECT_STAGEBOSS_LOSE, lose);
					Cache.getInstance().set(DefsCache.QuestAnim.SELECT_STAGE_BATTLE_ID, this.bossAnimModel.stageBattleId);
					SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.QuestAnim);
				}
			}
		}

		/// <summary>
		/// stringを色へ
		/// </summary>
		private Color ChangeToColorFromString(string c_string)
		{
			Color color;
			color = new Color ();
			// Expects RRGGBBAA hex. For example, FF800080 gives about (1, 0.502, 0, 0.502). Any
			// other length returns new Color(), which is all zeros, and a non-hex digit makes
			// Convert.ToInt32 throw.
			if (c_string.Length == 8) {
				string rString = c_string.Substring (0, 2);
				string gString = c_string.Substring (2, 2);
				string bString = c_string.Substring (4, 2);
				string aString = c_string.Substring (6, 2);
				color = new Color (
					System.Convert.ToInt32 (rString, 16) / 255f,
					System.Convert.ToInt32 (gString, 16) / 255f,
					System.Convert.ToInt32 (bString, 16) / 255f,
					System.Convert.ToInt32 (aString, 16) / 255f
				);
			}
			return color;
		}
	}
}
