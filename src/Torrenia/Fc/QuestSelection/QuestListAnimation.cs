/*
 * Drives one quest list's Animator between named states: resting at centre, default position, and
 * sliding to or from the left or right. Every switch is a zero-length CrossFade, so the new state
 * starts at once with no blend.
 */
using UnityEngine;

namespace Torrenia.Fc.QuestSelection {
	[RequireComponent(typeof(Animator))]
	public class QuestListAnimation : MonoBehaviour {
		/// <summary>
		/// アニメータ
		/// </summary>
		[SerializeField]
		private Animator _animator;

		/// <summary>
		/// 中央にくるかどうかのアニメーションに差し替える
		/// </summary>
		/// <param name="nowSelect"></param>
		public void setAnimation(bool nowSelect) {
			if (nowSelect) {
				_animator.CrossFade("StopCenter", 0f);
			}
			else {
				_animator.CrossFade("DefaultPosition", 0f);
			}
		}

		/// <summary>
		/// 全体表示時に、選択中のアイテムを画面外に飛ばす
		/// </summary>
		/// <param name="isLeft"></param>
		public void nowSelectOutSide(bool isLeft) {
			// Only a list resting at centre is sent off screen; in any other state the call does
			// nothing.
			if (_animator.GetCurrentAnimatorStateInfo(0).IsName("StopCenter")) { //中央で止まっている
				if (isLeft) {
					_animator.CrossFade("MoveCenterToLeft", 0f);
				}
				else {
					_animator.CrossFade("MoveCenterToRight", 0f);
				}
			}
		}

		/// <summary>
		/// 左から出る
		/// </summary>
		public void moveOutSideLeft() {
			if (_animator != null) {
				_animator.CrossFade("MoveCenterToLeft", 0f);
			}
		}

		/// <summary>
		/// 左に入る
		/// </summary>
		public void moveInSideLeft() {
			if (_animator != null) {
				_animator.CrossFade("MoveLeftToCenter", 0f);
			}
		}

		/// <summary>
		/// 右が出て行く
		/// </summary>
		public void moveOutSideRight() {
			if (_animator != null) {
				_animator.CrossFade("MoveCenterToRight", 0f);
			}
		}

		/// <summary>
		/// 右から入る
		/// </summary>
		public void moveInSideRight() {
			if (_animator != null) {
				_animator.CrossFade("MoveRightToCenter", 0f);
			}
		}

		/// <summary>
		/// True only while the list is sliding in from either side; outgoing slides and resting
		/// states return false.
		/// </summary>
		public bool isPlayAnimation() {
			var info = _animator.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("MoveLeftToCenter") || info.IsName("MoveRightToCenter")) {
				return true;
			}
			return false;
		}
	}
}
