using UnityEngine;

namespace DalsaVio {
	/// <summary>
	/// ユーザーバトル背景アニメーションのルートクラス
	/// </summary>
	public class BattleAnimationRoot : MonoBehaviour {
		// 背景アニメーションの種類の数
		const int RANDOM_BACK_ANIM_CNT = 3;

		[SerializeField] Animator _animator;

		public void enableAnimator() {
			_animator.enabled = true;
		}

		public void disableAnimator() {
			_animator.enabled = false;
		}

		/// <summary>
		/// 飛んで来るアニメーション
		/// </summary>
		public void setFlyInAnim() {
			_animator.SetTrigger( "FlyIn" );
		}

		/// <summary>
		/// 背景アニメーションをランダムに選ぶ
		/// </summary>
		public void setRandInt() {
			_animator.SetInteger( "RandInt", Random.Range( 0, RANDOM_BACK_ANIM_CNT ) );
		}
	}
}
