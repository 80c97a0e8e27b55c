/*
 * Shows the player and enemy names and the enemy's HP text and gauge. It lowers the gauge in steps
 * when a hit lands. DamageView calls EnemyDamage with the index of the damage entry it just
 * displayed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.BossAnim
{
	public class UIView : MonoBehaviour
	{
		[SerializeField]
		private Text playerName;
		[SerializeField]
		private Text enemyName;
		[SerializeField]
		private Text enemyHp;
		[SerializeField]
		private Slider enemyGauge;

		private BossAnimModel bossAnimModel;


		public IEnumerator Initialize(BossAnimModel model)
		{
			bossAnimModel = model;
			if (bossAnimModel != null) {
				// 名前
				playerName.text = bossAnimModel.playerCharaName;
				enemyName.text = bossAnimModel.enemyCharaName;
				// 今のHP
				enemyHp.text = bossAnimModel.enemyNowHp + "/" + model.enemyMaxHp;
				// Gauge
				enemyGauge.maxValue = bossAnimModel.enemyMaxHp;
				enemyGauge.value = bossAnimModel.enemyNowHp;
			}

			yield return null;
		}

		/// <summary>
		/// 敵にダメージを与える
		/// </summary>
		public IEnumerator EnemyDamage(int index)
		{
			int damage = bossAnimModel.damage [index];

			// 減ったあとの値
			float resultValue = enemyGauge.value - damage;

			// ダメージを10分割して与える。
			float addDamage = damage * 0.1f;

			// SliderがResultの値より大きい間減らし続ける為、最終的にResultと同じになる。
			while (enemyGauge.value > resultValue) {
				enemyGauge.value -= addDamage;
				enemyHp.text = (int)enemyGauge.value + "/" + bossAnimModel.enemyMaxHp;
				Debug.Log ((int)enemyGauge.value);
				yield return new WaitForSeconds (0.01f);
				// Unity's Slider clamps its value at minValue, so the loop stops at zero rather
				// than spinning. The value is then set to resultValue, which the slider also
				// clamps.
				if(enemyGauge.value <= 0) {break;}
			}

			enemyGauge.value = resultValue;
			enemyHp.text = (int)enemyGauge.value + "/" + bossAnimModel.enemyMaxHp;

			// Index 4 is handled as the final hit, and the gauge snaps to the model's
			// enemyResultHp rather than to the running total.
			if (index == 4) {
				enemyGauge.value = bossAnimModel.enemyResultHp;
				enemyHp.text = bossAnimModel.enemyResultHp + "/" + bossAnimModel.enemyMaxHp;
			}

			yield return null;
		}
	}
}
