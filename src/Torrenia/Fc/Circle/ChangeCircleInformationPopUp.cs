using UnityEngine;
using System.Collections;

namespace Torrenia.Fc.Circle
{

	/// <summary>
	/// Change circle information pop up.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class ChangeCircleInformationPopUp : MonoBehaviour
	{
		[SerializeField]
		private Camera _popupCamera;			//!< ポップアップカメラ
		[SerializeField]
		private CreateCircleView _createCircleView;		//!< CreateCircleView

		private Animator _animator;
		[SerializeField]
		private ButtonEx _closeButton;

		/// <summary>
		/// 初期化メソッド
		/// </summary>
		public IEnumerator initialize()
		{		
			// The animator is cached here, so isPlayAnimation throws until initialize has run.
			_animator = GetComponent<Animator> ();
				// button event
			setButtonActions ();

			// Passing false to the shared create view puts it in edit mode rather than create
			// mode.
			yield return _createCircleView.initialize (false);
		}

		/// <summary>
		/// クリア
		/// </summary>
		public void clear()
		{
			_createCircleView.clear ();
		}
			
		/// <summary>
		/// Sets the button actions.
		/// </summary>
		private void setButtonActions()
		{
			_closeButton.onClick.AddListener (() => {				
				StartCoroutine(_createCircleView.close (false));
			});
		}

		/// <summary>
		/// ポップアップを開く
		/// </summary>
		public void open()
		{
			// The popup camera is switched on before the view opens so the opening animation is
			// rendered from its first frame.
			_popupCamera.gameObject.SetActive (true);
			StartCoroutine (_createCircleView.open ());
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
			// normalizedTime counts loops of layer 0, so a looping state passes 1 after its first
			// cycle and reads as finished.
			return _animator.GetCurrentAnimatorStateInfo (0).normalizedTime < 1.0f;
		}
	}
}
