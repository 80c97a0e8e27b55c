using UnityEngine;
using System.Collections;
using UniRx;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// Confirmation dissolution pop up.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class ConfirmationDissolutionPopUp : MonoBehaviour
	{
		[SerializeField]
		private Camera _popupCamera;						//!< ポップアップカメラ
				
		[SerializeField]
		private ButtonEx _closeButton;

		[SerializeField]
		private ButtonEx _decisionButton;

		private Animator _animator;
		private CircleMenuModel _model;

		/// <summary>
		/// 初期化メソッド
		/// </summary>
		/// <returns>The initialize.</returns>
		public IEnumerator initialize(CircleMenuModel model)
		{		
			_model = model;
			_animator = GetComponent<Animator> ();
			setButtonActions ();

			yield return true;
		}
			
		/// <summary>
		/// Sets the button actions.
		/// </summary>
		private void setButtonActions()
		{
			_closeButton.onClick.AddListener (() => {				
				StartCoroutine(close (false));
			});
			_decisionButton.onClick.AddListener (() => {
				StartCoroutine(startExeDissolution());
			});
		}

		/// <summary>
		/// Starts the execute dissolution.
		/// </summary>
		/// <returns>The execute dissolution.</returns>
		private IEnumerator startExeDissolution()
		{
				// The close animation starts without being awaited, so the popup fades out while
				// the disband request runs.
				StartCoroutine(close (false));
				yield return _model.ExeDissolution().ToYieldInstruction ();
		}

		/// <summary>
		/// ポップアップを開く
		/// </summary>
		public void open()
		{
			// A click while any animation is still below normalizedTime 1 is ignored rather than
			// queued.
			if (!isPlayAnimation ()) {
				_popupCamera.gameObject.SetActive (true);
				_animator.CrossFade ("OpenAnimation", 0.0f);
				StartCoroutine (waitPlayAnimation ());
			}
		}

		/// <summary>
		/// ポップアップを閉じる
		/// </summary>
		/// <param name="isCancelAction">If set to <c>true</c> is cancel action.</param>
		public IEnumerator close(bool isCancelAction = false)
		{
			// If an animation is still running, close does nothing, so the popup can stay open
			// after a quick double tap.
			if (!isPlayAnimation ()) {
				_animator.CrossFade ("CloseAnimation", 0.0f);
				yield return StartCoroutine (waitPlayAnimation ());
			}
		}

		/// <summary>
		/// アニメーション再生中かどうかチェック
		/// </summary>
		public IEnumerator waitPlayAnimation()
		{
			// 入場演出中だったら、入場演出が終わるまで待つ
			do {
				yield return null;
			} while (isPlayAnimation ());
		}

		/// <summary>
		/// アニメーション再生中かどうかチェック
		/// </summary>
		/// <returns><c>true</c> if is play animation; otherwise, <c>false</c>.</returns>
		public bool isPlayAnimation()
		{
			return _animator.GetCurrentAnimatorStateInfo (0).normalizedTime < 1.0f;
		}
	}
}
