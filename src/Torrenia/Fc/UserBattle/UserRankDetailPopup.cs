/*
 * Opens the rank detail popup by activating its camera and object and starting the open animation.
 * On the first call it initializes the list view from the model and returns an observable for that
 * work; later calls return a content refresh instead. Closing cross-fades to the close clip and
 * turns off the touch blocker after the clip's length.
 */
using System;
using System.Collections;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Torrenia.Fc.UserBattle
{
    public class UserRankDetailPopup : MonoBehaviour
    {
        [SerializeField]
        private UserRankDetailListView battleListView;

        [SerializeField]
        private Camera _objPopupCamera;
        [SerializeField]
        private Image _touchProtection;
        [SerializeField]
        private GameObject _objRankDatailPopup;
        [SerializeField]
        private Animator _animator;

        bool initialized;

        public IObservable<Unit> openRankDetailPopup(UserRankDetailModel model)
        {
            _objPopupCamera.gameObject.SetActive(true);
            _objRankDatailPopup.SetActive(true);

            // The open animation starts before the list data is ready.
            openPop();
            if (!initialized)
            {
                initialized = true;

                // Each frame, for this component's lifetime, this calls
                // OnUpdateRankDetailAsObservable and discards the observable it returns.
                Observable.EveryUpdate().Subscribe(_ =>
                {
                    model.OnUpdateRankDetailAsObservable();
                }).AddTo(this);
                // Deferred, so battleListView.Initialize runs only when the caller subscribes to
                // the result.
                IObservable<Unit>[] functions = {
                Observable.Defer(() => { return battleListView.Initialize(model); }),
                }; return Observable.WhenAll(functions).AsUnitObservable();
            }
            return battleListView.UpdateContents();

        }

        private void openPop()
        {

            _touchProtection.enabled = true;

            AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.IsName("AnimationClose") || stateInfo.IsName("Default"))
            {
                _animator.CrossFade("AnimationOpen", 0f);
            }
        }


        public void cancelButton()
        {
            AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.IsName("AnimationOpen"))
            {
                _animator.CrossFade("AnimationClose", 0f);
                // A zero-second update applies the cross-fade, so the state length read next is
                // the close clip's.
                _animator.Update(0f);
            }
            var stateInfo2 = _animator.GetCurrentAnimatorStateInfo(0);
            StartCoroutine(closeCameraAnimetion(stateInfo2.length));
        }

        private IEnumerator closeCameraAnimetion(float length)
        {
            yield return new WaitForSeconds(length);
            if (_touchProtection != null)
            {
                _touchProtection.enabled = false;
            }
        }
    }
}
