using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.CollaborationEvent
{
    /// <summary>
    /// Popup showing the event's notes; the close button closes it.
    /// </summary>
    public class CautionPopUpView : MonoBehaviour
    {
        [SerializeField] private global::Modules.Effect.EffectController effectController;
        [SerializeField] private ButtonExtension closeButton;
        [SerializeField] private ScrollRect scrollRect;
        [SerializeField] private Text noticeText;
        [SerializeField] private Image touchBlock;

        public IObservable<Unit> Initialize()
        {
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

        public void Open()
        {
            touchBlock.enabled = true;
            gameObject.SetActive(true);
            // The notes are read from the top each time the popup opens.
            scrollRect.verticalNormalizedPosition = 1;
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
    }
}
