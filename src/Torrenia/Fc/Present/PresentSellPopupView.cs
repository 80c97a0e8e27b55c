/*
 * Confirmation popup for selling presents. Initialize wires the OK and close buttons and starts
 * the popup closed; Open shows it and holds the scroll at the top until the open effect ends.
 * Pressing OK disables the button, plays the close effect, hides the popup and only then emits the
 * key from SetActionKey on OnExecuteSellPresent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using System.Collections;
using System.Collections.Generic;

namespace Torrenia.Fc.Present
{
    public class PresentSellPopupView : MonoBehaviour
    {
        [SerializeField] private global::Modules.Effect.EffectController effectController;
        [SerializeField] private ButtonExtension okButton;
        [SerializeField] private ButtonExtension closeButton;
        [SerializeField] private ScrollRect scrollRect;
        [SerializeField] private Text noticeText;
        [SerializeField] private Image touchBlock;
        [SerializeField] private GameObject popupCamera;

        private SellType key;
        UniRx.Subject<SellType> onExecuteSell;

        public IObservable<Unit> Initialize()
        {
            okButton.Button.OnClickAsObservable().Subscribe(_ => 
            {
                SellPresent();
            }).AddTo(this);
            closeButton.Button.OnClickAsObservable().Subscribe(_ =>
            {
                Close();
            }).AddTo(this);

            // Plays the close effect so the popup ends up hidden once it finishes.
            Close();

            return Observable.ReturnUnit();
        }

        public void SetNoticeText(string text)
        {
            noticeText.text = text;
        }

        public void Open()
        {
            touchBlock.enabled = true;
            gameObject.SetActive(true);
            popupCamera.SetActive(true);
            okButton.Button.interactable = true;


            // Keeps the scroll at the top on every late update while the open effect plays;
            // disposed when Play completes.
            var resetPositionDisposable = Observable.EveryLateUpdate().Subscribe(_ =>
            {
                ResetPosition();
            }).AddTo(this);

            effectController
                .Play("Open")
                .Subscribe(_ =>
                {
                    resetPositionDisposable.Dispose();
                })
                .AddTo(this);
            
        }

        public void Close()
        {
            effectController
                .Play("Close")
                .Subscribe(_ =>
                {
                    touchBlock.enabled = false;
                    gameObject.SetActive(false);
                    popupCamera.SetActive(false);
                })
                .AddTo(this);
        }

        public void ResetPosition()
        {
            // 1 is the top of the content in a ScrollRect's normalized vertical position.
            scrollRect.verticalNormalizedPosition = 1;
        }

        public void SetActionKey(SellType key)
        {
            this.key = key;
        }

        private void SellPresent()
        {
            // Disabled at once so a second tap cannot start another sell; Open enables it again.
            okButton.Button.interactable = false;
            this.StartCoroutine(SellPresentInternal());
        }

        private IEnumerator SellPresentInternal()
        {
            yield return effectController
                        .Play("Close")
                        .ToYieldInstruction();

            touchBlock.enabled = false;
            gameObject.SetActive(false);
            popupCamera.SetActive(false);

            // With no subscriber the tap only closes the popup.
            if (onExecuteSell != null)
            {
                onExecuteSell.OnNext(key);
            }
        }

        public IObservable<SellType> OnExecuteSellPresent()
        {
            return onExecuteSell ?? (onExecuteSell = new UniRx.Subject<SellType>());
        }
    }
}
