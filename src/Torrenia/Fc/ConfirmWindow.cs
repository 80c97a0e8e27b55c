/*
 * A confirmation dialog with a header, a message and agree and cancel buttons. The string
 * properties read and write the labels directly. Open and Close play "Open" and "Close" effects
 * and return their observables, so callers can wait for the animation. Button presses come out as
 * observables the caller subscribes to.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Modules.Effect;
using Extensions;

namespace Torrenia.Fc
{
    public class ConfirmWindow : MonoBehaviour
    {
        [SerializeField]
        EffectController effectController;

        [SerializeField]
        Text headerText;

        [SerializeField]
        Text contentText;

        [SerializeField]
        ButtonExtension agreeButton;

        [SerializeField]
        ButtonExtension cancelButton;

        public string HeaderText
        {
            get { return headerText.text; }
            set { headerText.text = value; }
        }

        public string ContentText
        {
            get { return contentText.text; }
            set { contentText.text = value; }
        }

        public string AgreementText
        {
            get { return agreeButton.ButtonText.text; }
            set { agreeButton.ButtonText.text = value; }
        }

        public string CancelText
        {
            get { return cancelButton.ButtonText.text; }
            set { cancelButton.ButtonText.text = value; }
        }

        public IObservable<Unit> Open()
        {
            // Activated before the effect plays so the opening animation runs on a visible object.
            gameObject.SetActive(true);
            return effectController.Play("Open");
        }

        public IObservable<Unit> Close()
        {
            // The object is hidden in Do, which runs as the "Close" effect emits, and only once
            // the caller subscribes.
            return effectController
                .Play("Close")
                .Do(_ => gameObject.SetActive(false))
                .AsUnitObservable();
        }

        public IObservable<Unit> OnAgreementAsObservable()
        {
            // Each call returns a fresh click stream; the subscriber owns that subscription.
            return agreeButton.Button.OnClickAsObservable();
        }

        public IObservable<Unit> OnCancelAsObservable()
        {
            return cancelButton.Button.OnClickAsObservable();
        }
    }
}
