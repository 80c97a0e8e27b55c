/*
 * Opens and closes the circle search screen. openScene loads circle information into the cache
 * when absent, builds a fresh CircleSearchTopModel, fetches its circle list, hands the model to
 * the popups, reads the circle event flag from the server and only then initializes the view.
 * closeScene slides the panel out, restores the main menu and clears the model, so it relies on
 * openScene having created it.
 */
using UnityEngine;
using System.Collections;
using Torrenia.Fc.Thumbnail;
using UniRx;
using System;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// Circle search top.
	/// </summary>
	[RequireComponent(typeof(ThumbnailSpriteCache))]
	public class CircleSearchTop : MonoBehaviourBase
	{

		[SerializeField]
		private SlideItem _objSlideItem;						//!< 画面下から上へ持ち上がるオブジェクトをインスペクターで指定する

		[SerializeField]
		private CircleSearchTopView _objCircleSearchTopView;	//!< CircleSearchTopView

		[SerializeField]
		private CircleSearchPopup _circleSearchPopup;			//!< CircleSearchPopup

		[SerializeField]
		private CircleInformationPopUp _circleInformationPopUp;	//!< CircleInformationPopUp

		[SerializeField]
		private ConfirmationCirclePopUp _confirmationCirclePopUp;	//!< ConfirmationCirclePopUp

		[SerializeField]
		private RejectionConfirmationCirclePopUp _rejectionConfirmationCirclePopUp;	//!RejectionConfirmationCirclePopUp

		[SerializeField]
		private ConfirmationExecutionPopup _confirmationExecutionPopup;	//!< 実行後確認ポップアップ

		private CircleSearchTopModel _model;									//!< CircleSearchTopModel

		/// <summary>
		/// シーンを開くメソッド
		/// </summary>
		/// <returns>The scene.</returns>
		public override IEnumerator openScene ()
		{
			if (Cache.getInstance ().get (DefsCache.CircleInformation.CIRCLE_INFO) == null) {
				// Turning the observable into a yield instruction makes the coroutine wait until
				// the fetch completes.
				yield return CircleInformationCache.FetchCircleInformation ().ToYieldInstruction ();
			}
			SingletonMonoBehaviour<SceneManager>.Instance._ObjMainMenu.slideIn (false, true);
			yield return StartCoroutine(SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial());

			_model = new CircleSearchTopModel ();

			yield return _model.FetchCircleInfos ().ToYieldInstruction ();

			_confirmationExecutionPopup.initialize ();
			// Each time the model asks for the execution popup, its payload goes to open; AddTo
			// disposes the subscription when this component is destroyed.
			_model.OnOpenConfirmationExecutionPopupAsObservable().Subscribe(_confirmationExecutionPopup.open).AddTo(this);

			//全拒否押下時に確認ポップアップが出る
			_objCircleSearchTopView._AllRejectionButton.onClick.AddListener (_rejectionConfirmationCirclePopUp.open);

			_circleSearchPopup.initialize (_model);
			_circleInformationPopUp.initialize (_model);
			_confirmationCirclePopUp.initialize (_model);
			_rejectionConfirmationCirclePopUp.initialize (_model);

			// サークルイベント会期中かどうか判定
			ApiResult callback = null;
			// The callback only stores the result; it is read after the request coroutine has
			// finished.
			yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi (Api.Url.CHECK_CIRCLE_EVENT , 
			                  (result) => callback = result
			);
			// The flag is set on the model before the view is initialized, so the view starts with
			// a model that already carries it.
			_model.CircleEventFlg =	callback._data.GetIntegerForKey (DefsJsonKey.AccumulatedPointsEventTop.CircleEvent.CIRCLE_EVENT_FLG);
			yield return StartCoroutine (_objCircleSearchTopView.initialize (_model));
		}

		/// <summary>
		/// シーンを閉じるメソッド
		/// </summary>
		/// <returns>The scene.</returns>
		/// <param name="nextScene">Next scene.</param>
		public override IEnumerator closeScene (SceneManager.Scenes nextScene)
		{
			// The value returned by animetionOutSide is used as a delay in seconds before the main
			// menu slides back in.
			yield return new WaitForSeconds (_objSlideItem.animetionOutSide ());
			SingletonMonoBehaviour<SceneManager>.Instance._ObjMainMenu.slideIn (true, true);
			_model.clear ();
		}

		/// <summary>
		/// 画面を開く時のアニメーションを再生する
		/// </summary>
		/// <returns>The animation.</returns>
		public override IEnumerator openAnimation ()
		{
			// The slide-in is started but not awaited; yielding true only waits one frame.
			_objSlideItem.animetionInSide ();
			yield return true;
		}
	}
}
