/*
 * Pops up the how-to list with next, previous and close buttons and a touch blocker behind it.
 * Initialize wires the buttons, starts hidden and returns the list's initialization. Open loads
 * the pages on its first successful use and then shows the popup at page 0. Close hides it and
 * notifies any close subscribers.
 */
using System;
using UnityEngine;
using Extensions;
using UniRx;

namespace Torrenia.Fc
{
    public class HowToPopupView : MonoBehaviour
    {
        [SerializeField]
        private HowToListView howToListView;

        [SerializeField]
        private ButtonExtension nextButton;
        [SerializeField]
        private ButtonExtension prevButton;
        [SerializeField]
        private ButtonExtension closeButton;
        [SerializeField]
        private GameObject touchBlock;
    
        private bool prepared;

        private Subject<Unit> onClose;

        public IObservable<Unit> Initialize()
        {
            closeButton.Button.OnClickAsObservable().Subscribe(_ =>
            {
                Close();
            }).AddTo(this);
            nextButton.Button.OnClickAsObservable().Subscribe(_ =>
            {
                howToListView.NextPage();
            }).AddTo(this);
            prevButton.Button.OnClickAsObservable().Subscribe(_ =>
            {
                howToListView.PrevPage();
            }).AddTo(this);

            // Starts hidden, so the popup appears only after Open.
            Close();

            return howToListView.Initialize();
        }

        public IObservable<Unit> Open(string manualAssetBundleUrl, string[] manualNames)
        {
            // Both branches are deferred, so nothing loads or shows until the returned observable
            // is subscribed.
            var observable = prepared ? Observable.Defer(() => Observable.ReturnUnit()) :
                Observable.Defer(() => howToListView.Prepar(manualAssetBundleUrl, manualNames)).Do(_ => prepared = true);

            // Set only once the download has emitted, so a failed or unsubscribed first
            // Open is tried again on the next Open.

            return observable.Do(_ =>
            {
                // The page reset happens on every Open, including later ones that skip loading.
                howToListView.SetCurrentPage(0, true);
                UnityUtility.SetActive(touchBlock.gameObject, true);
                UnityUtility.SetActive(gameObject, true);
            }).AsUnitObservable();
        }

        public void Close()
        {
            UnityUtility.SetActive(touchBlock.gameObject, false);
            UnityUtility.SetActive(gameObject, false);

            if (onClose != null)
            {
                onClose.OnNext(Unit.Default);
            }
        }

        public IObservable<Unit> OnCloseAsObservable()
        {
            // Created lazily, so Close calls made before the first request notify no one.
            return onClose ?? (onClose = new Subject<Unit>());
        }
    }
}
