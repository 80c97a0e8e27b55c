using UnityEngine;
using System.Collections;

namespace Torrenia.Fc.Circle
{

	/// <summary>
	/// 受け取った勧誘の全拒否確認ポップアップ
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class RejectionConfirmationCirclePopUp : MonoBehaviour
	{
		[SerializeField]
		private Camera _popupCamera;						//!< ポップアップカメラ

		[SerializeField]
		private ButtonEx _closeButton;

		[SerializeField]
		private ButtonEx _decideButton;

		private CircleSearchTopModel _model;
		private Animator _animator;

		/// <summary>
		/// 初期化メソッド
		/// </summary>
		public void initialize(CircleSearchTopModel model)
		{
			_model = model;
			_animator = GetComponent<Animator> ();

			_decideButton.onClick.AddListener (() => {
				// The rejection runs without waiting; the model refreshes the list when it ends.
				_model.onAllRejection ();
				StartCoroutine (close ());
			});
			_closeButton.onClick.AddListener (() => {
				StartCoroutine (close ());
			});
		}

		/// <summary>
		/// ポップアップを開く
		/// </summary>
		public void open()
		{
			if (!isPlayAnimation ()) {
				_popupCamera.gameObject.SetActive (true);
				_animator.CrossFade ("OpenAnimation", 0.0f);
			}
		}

		/// <summary>
		/// ポップアップを閉じる
		/// </summary>
		public IEnumerator close()
		{
			if (!isPlayAnimation ()) {
				_animator.CrossFade ("CloseAnimation", 0.0f);
				do {
					yield return null;
				} while (isPlayAnimation ());
			}
		}

		/// <summary>
		/// アニメーション再生中かどうかチェック
		/// </summary>
		public bool isPlayAnimation()
		{
			return _animator.GetCurrentAnimatorStateInfo (0).normalizedTime < 1.0f;
		}
	}
}
