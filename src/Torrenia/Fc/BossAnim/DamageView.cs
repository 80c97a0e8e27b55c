/*
 * Shows one damage number as digit sprites and starts the matching HP gauge drop in UIView. An
 * internal counter picks which entry of the model's damage list each call uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.BossAnim
{
	public class DamageView : MonoBehaviour
	{
		[SerializeField]
		private Image[] damageImages;
		[SerializeField]
		private Sprite[] damageValues;
		[SerializeField]
		private UIView uiView;

		private int count = 0;
		
		private BossAnimModel bossAnimModel;


		public IEnumerator Initialize(BossAnimModel model)
		{
			bossAnimModel = model;

			if (bossAnimModel != null) {
				yield return StartCoroutine (uiView.Initialize(bossAnimModel));
			}

			yield return null;
		}

		/// <summary>
		/// ダメージ画像を表示
		/// </summary>
		public void DamageDisplay()
		{
			int damage = bossAnimModel.damage[count];
			var tableList = new List<int> ();

			// Digits are collected lowest first. For example, 305 gives 5, 0, 3, so
			// damageImages[0] shows the ones digit. A damage of 0 gives no digits and leaves every
			// image hidden.
			for (int i = damage; i > 0; i /= 10) {
				tableList.Add(i % 10);
			}

			foreach (Image image in damageImages) {
				image.gameObject.SetActive(false);
			}

			for (int i = 0; i < tableList.Count; i++) {
				// The digit indexes damageValues directly, so it must hold sprites for 0 to 9 in
				// that order.
				damageImages [i].sprite = damageValues [tableList [i]];
				damageImages [i].gameObject.SetActive (true);
			}

			StartCoroutine (uiView.EnemyDamage (count));
			// count advances on each call, so the nth call shows the nth damage entry.
			count++;
		}
	}
}
