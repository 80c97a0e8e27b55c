using UnityEngine;
using System.Collections;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// The panel holding the circle list of the search screen; it slides in and out as the tabs
	/// change.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class CircleListView : MonoBehaviour
	{
		private CircleSearchTopModel _model;
		private Animator _animator;

		/// <summary>
		/// 初期化メソッド
		/// </summary>
		public void initialize(CircleSearchTopModel model)
		{
			_model = model;
			_animator = GetComponent<Animator> ();
		}

		/// <summary>
		/// 開く
		/// </summary>
		public IEnumerator open()
		{
			_animator.CrossFade ("OpenAnimation", 0.0f);
			yield return StartCoroutine (waitPlayAnimation ());
		}

		/// <summary>
		/// 閉じる
		/// </summary>
		/// <param name="isCancelAction">If set to <c>true</c> is cancel action.</param>
		public IEnumerator close(bool isCancelAction = false)
		{
			// Only an open panel plays the close animation.
			if (_animator.GetCurrentAnimatorStateInfo (0).IsName ("OpenAnimation")) {
				_animator.CrossFade ("CloseAnimation", 0.0f);
				yield return StartCoroutine (waitPlayAnimation ());
			}
		}

		/// <summary>
		/// アニメーション再生中かどうかチェック
		/// </summary>
		public IEnumerator waitPlayAnimation()
		{
			do {
				yield return null;
			} while (_animator.GetCurrentAnimatorStateInfo (0).normalizedTime < 1.0f);
		}
	}
}
