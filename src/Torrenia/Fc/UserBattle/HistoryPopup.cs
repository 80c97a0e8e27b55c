/*
 * Battle history popup. Opening turns on the popup camera and root, starts the open animation and
 * touch blocker, and keeps the model. It returns an observable that initialises the history list.
 * Closing plays the close animation and releases the touch blocker after that clip's length.
 */
namespace Torrenia.Fc.UserBattle
{
	using System;
	using System.Collections;
	using UnityEngine;
	using UnityEngine.UI;
	using UniRx;

	public class HistoryPopup : MonoBehaviour
	{
		[SerializeField]
		private BattleHistoryListView battleListView;

		private UserBattleHistoryModel model;

		private IDisposable updateSubscription;

		[SerializeField]
		private Camera _objPopupCamera;

		[SerializeField]
		private Image _touchProtection;

		[SerializeField]
		private GameObject _objHistoryPopup;

		/// <summary> Animatorコンポーネント </summary>
		[SerializeField]
		private Animator _animator;

		public IObservable<Unit> openHistoryPopup(UserBattleHistoryModel model)
		{
			_objPopupCamera.gameObject.SetActive(true);
			_objHistoryPopup.SetActive(true);
			// Runs every frame for the lifetime of this component; a later open replaces it.
			if (updateSubscription != null)
				updateSubscription.Dispose();
			updateSubscription = Observable.EveryUpdate().Subscribe(_ =>
				{
					model.OnUpdateHistoryAsObservable();

				}).AddTo(this);

			openPop();

			this.model = model;

			// Because of Defer, battleListView.Initialize runs only once the caller subscribes.
			// With a single source, WhenAll completes when that initialisation does.
			return Observable.WhenAll(
				Observable.Defer(() => this.battleListView.Initialize(model)))
				.AsUnitObservable();
		}

		private void openPop()
		{
			_touchProtection.enabled = true;
			AnimatorStateInfo state = _animator.GetCurrentAnimatorStateInfo(0);
			// カメラが手前に来る
			if (state.IsName("AnimationClose") || state.IsName("Default"))
				_animator.CrossFade("AnimationOpen", 0.0f);
		}

		/// <summary>
		/// 通知ポップアップを閉じる
		/// キャンセルボタン
		/// </summary>
		public void cancelButton()
		{
			AnimatorStateInfo state = _animator.GetCurrentAnimatorStateInfo(0);
			// カメラが奥に行く
			if (state.IsName("AnimationOpen"))
			{
				_animator.CrossFade("AnimationClose", 0.0f);
				// The zero-length update makes the next query report the close state, so the wait
				// below uses the close clip's length. If the popup was not open, the current
				// state's length is used instead.
				_animator.Update(0.0f);
			}

			AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo(0);
			StartCoroutine(this.closeCameraAnimetion(stateInfo.length));
		}

		/// カメラのブロックを閉じる
		private IEnumerator closeCameraAnimetion(float length)
		{
			yield return new WaitForSeconds(length);

			// The null check covers the image being destroyed during the wait.
			if (_touchProtection != null)
				_touchProtection.enabled = false;
		}
	}
}
