using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Circle
{

	/// <summary>
	/// サークル加入確認ポップアップ
	/// Asks before joining: accepting a received invitation, or applying to a circle found by its id.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class ConfirmationCirclePopUp : MonoBehaviour
	{
		[SerializeField]
		private Camera _popupCamera;						//!< ポップアップカメラ

		[SerializeField]
		private Text _nameText;

		[SerializeField]
		private ButtonEx _closeButton;

		[SerializeField]
		private ButtonEx _decideButton;

		private CircleSearchTopModel _model;
		private ConfirmationCirclePopUpInfo _info;
		private Animator _animator;

		/// <summary>
		/// 初期化メソッド
		/// </summary>
		public void initialize(CircleSearchTopModel model)
		{
			_model = model;
			_animator = GetComponent<Animator> ();

			_model.OnOpenConfirmationCirclePopUpAsObservable ().Subscribe (open).AddTo (this);
			_decideButton.onClick.AddListener (() => StartCoroutine (decide ()));
			_closeButton.onClick.AddListener (close);
		}

		/// <summary>
		/// ポップアップを開く
		/// </summary>
		private void open(ConfirmationCirclePopUpInfo info)
		{
			_info = info;
			_nameText.text = info._Info._name;
			_popupCamera.gameObject.SetActive (true);
			_animator.CrossFade ("OpenAnimation", 0.0f);
		}

		/// <summary>
		/// ポップアップを閉じる
		/// </summary>
		private void close()
		{
			_animator.CrossFade ("CloseAnimation", 0.0f);
		}

		/// <summary>
		/// An application asks to join the circle, an invitation is accepted. If the player is a
		/// member afterwards the circle home comes next; otherwise the lists are fetched again.
		/// </summary>
		private IEnumerator decide()
		{
			close ();

			ApiResult callback = null;
			var param = new Dictionary<string, object> {
				{ DefsJsonKey.Circle.CIRCLE_ID, _info._Info._guildId }
			};
			if (_info._IsApplication) {
				param.Add (DefsJsonKey.Circle.ExeApiParam.API_MODE, DefsJsonKey.Circle.ExeApiParam.JOIN);
				yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi (Api.Url.CIRCLE_MANAGE, result => { callback = result; }, param);
			} else {
				// mode 0 accepts, as mode 1 declines all in ApplicationToAllRejection.
				param.Add (DefsJsonKey.Circle.ExeApiParam.API_MODE, 0);
				yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi (Api.Url.CIRCLE_RECEIVE_INVITATION_EXE, result => { callback = result; }, param);
			}
			if (!callback._isSuccess) {
				yield break;
			}

			yield return CircleInformationCache.FetchCircleInformation ().ToYieldInstruction ();
			if (CircleInformationCache.getCacheCircleInformationStatus () == CircleInformationCache.CircleStatus.Affiliation) {
				_model.openConfirmationExecutionPopup (new ConfirmationExecutionPopupModel ("サークルに加入しました\nサークルホームに移動します", SceneManager.Scenes.CircleHome));
			} else {
				yield return _model.FetchCircleInfos ().ToYieldInstruction ();
			}
		}
	}
}
