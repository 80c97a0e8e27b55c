/*
 * Popup wrapper around HowToResourceListView. Initialize wires up the close, next and previous
 * buttons, hides the popup and returns the list view's initialization. Open loads the images only
 * on the first call, then resets to the first page and shows the popup with its touch block. Close
 * hides both and notifies anyone subscribed through OnCloseAsObservable.
 */
using System;
using System.Collections.Generic;
using Extensions;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc
{
    public class HowToResourcePopupView : MonoBehaviour
    {
        [SerializeField]
        private HowToResourceListView howToListView = null;

        [SerializeField]
        private ButtonExtension nextButton = null;
        [SerializeField]
        private ButtonExtension prevButton = null;
        [SerializeField]
        private ButtonExtension closeButton = null;

        [SerializeField]
        private GameObject touchBlock = null;

        private bool prepared = false;

        private Subject<Unit> onClose;

        public IObservable<Unit> Initialize()
        {
            closeButton.Button
                .OnClickAsObservable()
                .Subscribe(_ => Close())
                .AddTo(this);
            nextButton.Button
                .OnClickAsObservable()
                .Subscribe(_ => howToListView.NextPage())
                .AddTo(this);
            prevButton.Button
                .OnClickAsObservable()
                .Subscribe(_ => howToListView.PrevPage())
                .AddTo(this);
            Close();

            return howToListView.Initialize();
        }

        public IObservable<Unit> Open(List<string> manualResourcesUrl)
        {
            // prepared is set as soon as Open is called, not when loading finishes, so later calls
            // skip Prepar, reuse the items already built, and ignore the URL list they pass in.
            var baseObserbable = prepared ?
                 Observable.Defer(() => Observable.ReturnUnit()) :
                 Observable.Defer(() => howToListView.Prepar(manualResourcesUrl));
            prepared = true;
            // The page reset and activation run in Do after the images are ready, and only once
            // the caller subscribes.
            return baseObserbable
                .Do(_ =>
                    {
                        howToListView.SetCurrentPage(0, true);
                        UnityUtility.SetActive(touchBlock.gameObject, true);
                        UnityUtility.SetActive(this.gameObject, true);
                    }
                ).AsUnitObservable();
        }

        public void Close()
        {
            UnityUtility.SetActive(touchBlock.gameObject, false);
            UnityUtility.SetActive(this.gameObject, false);
            // Close also runs inside Initialize; until OnCloseAsObservable has been called the
            // subject is null, so no event goes out.
            if (onClose != null)
            {
                onClose.OnNext(Unit.Default);
            }
        }

        public IObservable<Unit> OnCloseAsObservable()
        {
            return onClose ?? (onClose = new Subject<Unit>());
        }
    }
}
