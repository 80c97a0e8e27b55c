using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UniRx;

namespace Torrenia.Fc.Circle
{

	/// <summary>
	/// Confirmation withdrawal pop up.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class ConfirmationWithdrawalPopUp : MonoBehaviour
	{
		[SerializeField]
		private Camera _popupCamera;						//!< ポップアップカメラ

		[SerializeField]
		private ButtonEx _closeButton;

		[SerializeField]
		private ButtonEx _decideButton;

		private CircleMenuModel _model;
		private Animator _animator;
		private bool _isDischargeRequested;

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
			_decideButton.onClick.AddListener (() => {
				if (_isDischargeRequested) {
					return;
				}
				_isDischargeRequested = true;
				// The discharge request and the close animation start in the same frame, and the
				// close does not wait for the request's result.
				var observable = _model.ExeDischarge();
				observable.ToYieldInstruction ();
				StartCoroutine(close ());
			});
			_closeButton.onClick.AddListener (() => {				
				StartCoroutine(close (false));
			});
		}

		/// <summary>
		/// Updates the view.
		/// </summary>
		private void updateView()
		{
		}

		/// <summary>
		/// ポップアップを開く
		/// </summary>
		public void open()
		{
			if (!isPlayAnimation ()) {
				_isDischargeRequested = false;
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
			// Ignored while an animation is under normalizedTime 1, matching open.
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
