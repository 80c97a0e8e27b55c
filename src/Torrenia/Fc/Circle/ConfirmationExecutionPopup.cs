/*
 * Shows a one-button message popup whose text and follow-up scene come from a
 * ConfirmationExecutionPopupModel. initialize must run first to get the Animator and register the
 * decision button; open then stores the model and plays the open animation, and the decision
 * button closes the popup and pushes the model's next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// Confirmation excution pop up.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class ConfirmationExecutionPopup : MonoBehaviour
	{		
		[SerializeField]
		private Camera _popupCamera;						//!< ポップアップカメラ
		
		[SerializeField]
		private Text _text;
		[SerializeField]
		private ButtonEx _decisionButton;

		private ConfirmationExecutionPopupModel _model;
		private Animator _animator;

		/// <summary>
		/// 初期化メソッド
		/// </summary>
		public void initialize()
		{		
			_animator = GetComponent<Animator> ();

			// StartCoroutine runs close up to its first yield, so the close animation has started
			// before the scene is pushed.
			_decisionButton.onClick.AddListener (() => {
				StartCoroutine(close ());
				SingletonMonoBehaviour<SceneManager>.Instance.pushScene(_model._NextScene);
			});
		}

		/// <summary>
		/// Updates the view.
		/// </summary>
		/// <param name="model">Model.</param>
		private void updateView(ConfirmationExecutionPopupModel model)
		{
			_model = model;
			_text.text = _model._Text;
		}

		/// <summary>
		/// ポップアップを開く
		/// </summary>
		public void open(ConfirmationExecutionPopupModel model)
		{
			// In the Default state the popup opens without the animation check; in any other state
			// it opens only once the current state has finished, otherwise the call and its model
			// are ignored.
			if (_animator.GetCurrentAnimatorStateInfo (0).IsName ("Default")) {
				updateView (model);
				_popupCamera.gameObject.SetActive (true);
				_animator.CrossFade ("OpenAnimation", 0.0f);
				StartCoroutine (waitPlayAnimation ());
			} else {
				if (!isPlayAnimation ()) {
					updateView (model);
					_popupCamera.gameObject.SetActive (true);
					_animator.CrossFade ("OpenAnimation", 0.0f);
					StartCoroutine (waitPlayAnimation ());
				}
			}
		}

		/// <summary>
		/// ポップアップを閉じる
		/// </summary>
		public IEnumerator close()
		{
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
				// Yielding before the first check waits at least one frame after a CrossFade.
				yield return null;
			} while (isPlayAnimation ());
		}

		/// <summary>
		/// アニメーション再生中かどうかチェック
		/// </summary>
		/// <returns><c>true</c> if is play animation; otherwise, <c>false</c>.</returns>
		public bool isPlayAnimation()
		{
			// Reads layer 0 only: normalizedTime 0.4 counts as playing, 1.0 or more as finished.
			return _animator.GetCurrentAnimatorStateInfo (0).normalizedTime < 1.0f;
		}
	}
}
