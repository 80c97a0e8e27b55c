using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System.Collections;

namespace Torrenia.Fc
{
    /// <summary>
    /// Confirmation popup with a notice text: OK closes it and then runs the action set, close
    /// only closes it.
    /// </summary>
    public class ConfirmPopupView : MonoBehaviour
    {
        [SerializeField] private global::Modules.Effect.EffectController effectController;
        [SerializeField] private ButtonExtension okButton;
        [SerializeField] private ButtonExtension closeButton;
        [SerializeField] private Text noticeText;
        [SerializeField] private Image touchBlock;

        private Action action;

        public IObservable<Unit> Initialize()
        {
            okButton.Button.OnClickAsObservable().Subscribe(_ =>
            {
                Execute();
            }).AddTo(this);
            closeButton.Button.OnClickAsObservable().Subscribe(_ =>
            {
                Close();
            }).AddTo(this);

            // Starts hidden; the close animation runs once during setup.
            Close();

            return Observable.ReturnUnit();
        }

        public void SetNoticeText(string text)
        {
            noticeText.text = text;
        }

        public void SetAction(Action action)
        {
            this.action = action;
        }

        public void Open()
        {
            touchBlock.enabled = true;
            gameObject.SetActive(true);
            okButton.Button.interactable = true;
            effectController.Play("Open").Subscribe().AddTo(this);
        }

        public void Close()
        {
            effectController
                .Play("Close")
                .Subscribe(_ =>
                {
                    touchBlock.enabled = false;
                    gameObject.SetActive(false);
                })
                .AddTo(this);
        }

        private void Execute()
        {
            // Disabled at once so repeat taps cannot run the action twice.
            okButton.Button.interactable = false;
            this.StartCoroutine(ExecuteInternal());
        }

        private IEnumerator ExecuteInternal()
        {
            // The popup finishes closing before the action runs.
            yield return effectController
                        .Play("Close")
                        .ToYieldInstruction();

            touchBlock.enabled = false;
            gameObject.SetActive(false);

            if (action != null)
            {
                action();
            }
        }
    }
}
