/*
 * Generic confirmation popup for member actions. initialize subscribes open to the model's
 * notification and wires the buttons. open is ignored during an animation; otherwise it stores the
 * request model, fills the name, text and thumbnail from it, and plays the open animation.
 * Pressing decision shows the API loading indicator, waits for the close animation, and lets the
 * request model call the matching model method. It then hides the indicator.
 */
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// ユーザーに関する確認ポップアップ
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class ConfirmationUserPopUp : MonoBehaviour
	{
		[SerializeField]
		private Camera _popupCamera;

		[SerializeField]
		private Text _text;

		[SerializeField]
		private Text _name;

		[SerializeField]
		private Test.Thumbnail.Thumbnail _thumbnail;

		[SerializeField]
		private ButtonEx _closeButton;
		
		[SerializeField]
		private ButtonEx _decisionButton;

		private Animator _animator;
		private CircleMembersModel _model;
		private ConfirmationUserPopUpModel _confirmationUserPopUpModel;

		public void initialize(CircleMembersModel model)
		{
			_model = model;
			_animator = GetComponent<Animator>();

			_model.OnOpenConfirmationUserPopUpAsObservable()
				.Subscribe(open)
				.AddTo(this);

			setButtonActions();
		}

		private void setButtonActions()
		{
			_decisionButton.onClick.AddListener(() =>
			{
				StartCoroutine(api());
			});

			_closeButton.onClick.AddListener(() =>
			{
				StartCoroutine(close());
			});
		}

		private void updateView()
		{
			_text.text = _confirmationUserPopUpModel._Text;
			_name.text = _confirmationUserPopUpModel.getUserName();
			_thumbnail.UpdateContents(_confirmationUserPopUpModel.getThumbnailInfo());
			_thumbnail.OtherExpansionController.UpdateContentsCard(_confirmationUserPopUpModel.getThumbnailInfo()._Card);
		}

		private IEnumerator api()
		{
			SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();
			
			// Closing is awaited first, so the action runs only after the popup is gone. close
			// skips its animation if one is already playing.
			yield return StartCoroutine(close());
			
			_confirmationUserPopUpModel.ExeApi();
			
			SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();
		}

		public void open(ConfirmationUserPopUpModel info)
		{
			if (!isPlayAnimation())
			{
				_confirmationUserPopUpModel = info;
				updateView();
				_popupCamera.gameObject.SetActive(true);
				_animator.CrossFade("OpenAnimation", 0.0f);
			}
		}

		/// <summary>
		/// With true, this pushes the circle home scene; with false it does nothing.
		/// </summary>
		private void close(bool isChangeScene)
		{
            if (isChangeScene)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CircleHome);
            }
		}

		private IEnumerator close()
		{
			if (!isPlayAnimation())
			{
				_animator.CrossFade("CloseAnimation", 0.0f);
				yield return StartCoroutine(waitPlayAnimation());
			}
		}

		/// <summary>
		/// At least one frame passes before the check, so the newly started close state is the one
		/// measured.
		/// </summary>
		private IEnumerator waitPlayAnimation()
		{
			do
			{
				yield return null;
			} while (isPlayAnimation());
		}
		
		private bool isPlayAnimation()
		{
			if (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
			{
				return true;
			}

			return false;
		}
	}
}
