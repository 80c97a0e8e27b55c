/*
 * Shows a confirm popup for a missing talk manual. Agreeing opens the exchange shop, and
 * cancelling closes the popup. Open and Close switch the view and a touch blocker on and off
 * around the window's own animations.
 */
using System;
using Extensions;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.Communication {

    public class RequireManualPopupView : MonoBehaviour {

        #region Layout

        [SerializeField] GameObject confirmPopupPrefab;
        [SerializeField] GameObject blocTouch;

        #endregion

        #region Member

        ConfirmWindow confirmWindow;

        #endregion

        #region View Method
        public void Initialize() {
            // The window is built from the prefab only on the first call and reused afterwards.
            if (confirmWindow == null) {
                confirmWindow = this.gameObject.Instantiate<ConfirmWindow>(confirmPopupPrefab);
            }
            confirmWindow.HeaderText = "確認";
            confirmWindow.ContentText = "トークマニュアルが足りません。";
            confirmWindow.AgreementText = "アイテム交換所へ";
            confirmWindow.CancelText = "キャンセル";

            // Agreeing pushes the exchange shop scene without closing the popup first.
            confirmWindow.OnAgreementAsObservable().Subscribe(_ => {
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.ExchangeShop);
            }).AddTo(this);

            confirmWindow.OnCancelAsObservable().Subscribe(_ => {
                // Close is subscribed at once, and the subscription is tied to this view's
                // lifetime.
                Close().Subscribe().AddTo(this);
            }).AddTo(this);
        }

        /// <summary>
        /// The view and touch blocker are turned on before the window opens, so input behind it is
        /// blocked during the opening animation.
        /// </summary>
        public IObservable<Unit> Open() {

            UnityUtility.SetActive(this.gameObject, true);
            UnityUtility.SetActive(blocTouch, true);
            return confirmWindow.Open();
        }

        public IObservable<Unit> Close() {
            // The blocker and view are turned off only after the window's close observable emits.
            return confirmWindow.Close().Do(_ => {
                UnityUtility.SetActive(blocTouch, false);
                UnityUtility.SetActive(this.gameObject, false);
            }).AsUnitObservable();
        }

        #endregion
    }
}
