/*
 * Plays the battle part of the boss animation. Initialize fills the enemy, party and skill images
 * and texts from a BossAnimModel and sets up the damage view. PlayBattleAnimation then runs a
 * timed sequence: party entry, player attack, leader skill, unit skills, per-player attacks, then
 * fade-out. It exposes this as an observable so the caller can wait for it to end. Skill steps run
 * only for slots whose name text is non-empty and whose model flag equals 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Modules.Effect;

namespace Torrenia.Fc.BossAnim
{
	public class BattleAnimationView : MonoBehaviour
	{
		[SerializeField]
		private Image enemyImage;
		[SerializeField]
		private Image[] playerImages;
		[SerializeField]
		private Image leaderSkillImage;
		[SerializeField]
		private Text leaderSkillName;
		[SerializeField]
		private Image[] unitSkillImages;
		[SerializeField]
		private Text[] unitSkillNames;
		[SerializeField]
		private EffectController[] playersAnims;
		[SerializeField]
		private EffectController leaderSkillAnim;
		[SerializeField]
		private EffectController[] unitSkillAnims;
		[SerializeField]
		private EffectController player_attackAnim;
		[SerializeField]
		private EffectController fadeOutAnim;
		[SerializeField]
		private DamageView damageView = null;

		private BossAnimModel bossAnimModel;


		public IEnumerator Initialize(BossAnimModel model)
		{
			bossAnimModel = model;

			if (bossAnimModel != null) {
				// 描画
				// 敵の画像
				yield return StartCoroutine (ResourceManager.loadTexture (model.enemyBossImg));
				enemyImage.sprite = ResourceManager.getSprite(model.enemyBossImg);

				int count = 0;

				// 味方の画像
				foreach (Sprite sprite in SingletonMonoBehaviour<BossAnimAssetBundle> .Instance.GetSdCharaSprite()) {
					playerImages [count].sprite = sprite;
					unitSkillImages [count].sprite = sprite;
					count++;
				}

				leaderSkillImage.sprite = SingletonMonoBehaviour<BossAnimAssetBundle>.Instance.GetPlayerBodySprite ();

				// リーダースキルのウィンドウ
				leaderSkillName.text = bossAnimModel.leaderSkillName;

				// ユニットスキルのウィンドウ
				for (int i = 0; i < 5; i++) {
					unitSkillNames[i].text = bossAnimModel.unitSkillName[i];
				}

				// ダメージ画像の描画
				yield return StartCoroutine (damageView.Initialize(bossAnimModel));
			}

			yield return null;
		}

		/// <summary>
		/// バトルアニメーション再生
		/// </summary>
		public IObservable<Unit> PlayBattleAnimation()
		{
			// UniRx ToObservable runs the coroutine and completes when it ends, so a caller can
			// await it with ToYieldInstruction.
			return PlayBattleAnimationInternal ().ToObservable ();
		}

		private IEnumerator PlayBattleAnimationInternal()
		{
			// カード入場
			for (int i = 0; i < playersAnims.Count (); i++) {
				// Unity reports a destroyed component as equal to null. These checks keep the
				// sequence from starting coroutines after the view has been destroyed. Entries are
				// staggered by 0.2 s, so five players take 1.0 s before the 0.5 s pause.
				if (this != null)
					StartCoroutine (PlayerAnimation (playersAnims [i], "PlayerEntry"));
				yield return new WaitForSeconds (0.2f);
			}

			yield return new WaitForSeconds (0.5f);

			// プレイヤーモーション
			if (this != null)
				yield return player_attackAnim.Play ("PLAYER_ATTACK").ToYieldInstruction ();

			// リーダースキル
			if (leaderSkillName.text != string.Empty && bossAnimModel.leaderSkillActive == 1) {
				if (this != null)
					yield return leaderSkillAnim.Play ("LeaderSkill").ToYieldInstruction ();
			}

			// ユニットスキル
			for (int i = 0; i < unitSkillAnims.Count (); i++) {
				// The unit skill index addresses unitSkillNames and battleUserCardList, so both
				// must be at least as long as unitSkillAnims. Active skills start 0.1 s apart and
				// are not awaited.
				if (unitSkillNames [i].text != string.Empty && bossAnimModel.battleUserCardList [i]._skill_active == 1) {
					if (this != null)
						StartCoroutine (UnitSkillAnimation (unitSkillAnims [i]));
					yield return new WaitForSeconds (0.1f);
				}
			}

			yield return new WaitForSeconds (0.5f);

			for (int i = 0; i < unitSkillAnims.Count (); i++) {
				if (unitSkillNames [i].text != string.Empty && bossAnimModel.battleUserCardList [i]._skill_active == 1) {
					if (this != null)
						unitSkillAnims [i].Play ("UnitSkillEnd").ToYieldInstruction ();
				}
			}

			yield return new WaitForSeconds (0.3f);

			// 順番に！
			for (int i = 0; i < playersAnims.Count (); i++) {
				// The attack clip names are numbered from 1: player index 0 plays PlayerAttack1,
				// index 1 plays PlayerAttack2, and so on.
				string animname = "PlayerAttack" + (i + 1).ToString ();
				if (this != null)
					StartCoroutine (PlayerAnimation (playersAnims [i], animname));
				yield return new WaitForSeconds (0.3f);
			}

			yield return new WaitForSeconds (0.2f);
			if (this != null)
				yield return fadeOutAnim.Play ("BattleFadeOut").ToYieldInstruction ();
		}

		// モーション再生
		private IEnumerator PlayerAnimation(EffectController player, string animname) 
		{
			// The attack or entry clip is followed by PlayerWait, so each figure falls back to its
			// idle clip.
			yield return player.Play (animname).ToYieldInstruction ();
			yield return player.Play ("PlayerWait").ToYieldInstruction ();
		}

		// ユニットスキルアニメーション再生
		private IEnumerator UnitSkillAnimation(EffectController unit)
		{
			yield return unit.Play ("UnitSkillStart").ToYieldInstruction ();
			yield return unit.Play ("UnitSkillWait").ToYieldInstruction ();
		}
	}
}
