using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UniRx;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// The circle create form of the search screen, also used as the edit form of the circle
	/// information popup: name, description, policy and auto approval, sent by the create button.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class CreateCircleView : MonoBehaviour
	{
		[SerializeField] private InputField _circleNameInput;
		[SerializeField] private InputField _messageInput;
		[SerializeField] private Button[] _policyButtons;	//!< index + 1 = SearchType
		[SerializeField] private Toggle _autoApprovalToggle;
		[SerializeField] private Button _createButton;
		[SerializeField] private TorvatraCorrespondence _torvatraCorrespondence;

		private CreateCircleModel _model;
		private Animator _animator;

		/// <summary>
		/// 初期化メソッド (true: サークル作成, false: サークル編集)
		/// </summary>
		public IEnumerator initialize(bool isCreate)
		{
			_animator = GetComponent<Animator> ();
			_model = new CreateCircleModel (isCreate, _torvatraCorrespondence);

			// The views follow the model, so they subscribe before initializeUpdate emits.
			_model.OnUpdateCircleNameAsObservable ().Subscribe (name => _circleNameInput.text = name).AddTo (this);
			_model.OnUpdateMessageAsObservable ().Subscribe (message => _messageInput.text = message).AddTo (this);
			_model.OnUpdateSearchTypeAsObservable ().Subscribe (updatePolicyButtons).AddTo (this);
			_model.OnUpdateAutoApprovalAsObservable ().Subscribe (isOn => _autoApprovalToggle.isOn = isOn).AddTo (this);

			_circleNameInput.onEndEdit.AddListener (_model.changeCircleName);
			_messageInput.onEndEdit.AddListener (_model.changeMessage);
			for (int i = 0; i < _policyButtons.Length; i++) {
				SearchType type = (SearchType)(i + 1);
				_policyButtons [i].onClick.AddListener (() => _model.changeSearchType (type));
			}
			_autoApprovalToggle.onValueChanged.AddListener (_model.changeAutoApproval);
			_createButton.onClick.AddListener (() => _model.CreateCircle ().Subscribe ().AddTo (this));

			_model.initializeUpdate ();
			yield break;
		}

		/// <summary>
		/// The chosen policy button takes the on sprite and text color, the others the off ones.
		/// </summary>
		private void updatePolicyButtons(SearchType type)
		{
			for (int i = 0; i < _policyButtons.Length; i++) {
				bool isOn = (SearchType)(i + 1) == type;
				_policyButtons [i].image.sprite = isOn ? _model._OnSmallButtonSprite : _model._OffSmallButtonSprite;
				_policyButtons [i].GetComponentInChildren<Text> ().color = isOn ? _model._OnButtonTextColor : _model._OffButtonTextColor;
			}
		}

		/// <summary>
		/// Spriteを削除
		/// </summary>
		public void clear()
		{
			_model.clear ();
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
		private IEnumerator waitPlayAnimation()
		{
			do {
				yield return null;
			} while (_animator.GetCurrentAnimatorStateInfo (0).normalizedTime < 1.0f);
		}
	}
}
