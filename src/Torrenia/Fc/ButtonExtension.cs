/*
 * Keeps a Button's sprite and text color in step with its interactable flag, but only when
 * interactableUpdate is on.
 */
using System;
using Extensions;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc
{
    [RequireComponent(typeof(Button))]
    public class ButtonExtension : MonoBehaviour
    {
        [SerializeField] private Text buttonText;

        [SerializeField] private Image buttonImage;

        [SerializeField] private bool interactableUpdate;

        [SerializeField] private Sprite enableSprite;

        [SerializeField] private Sprite disableSprite;

        [SerializeField] private Color enableTextColor = Color.white;

        [SerializeField] private Color disableTextColor = Color.white;

        private Button button;
        /// <summary>
        /// Looks up the Button on first use and caches it; RequireComponent keeps one on the same
        /// GameObject.
        /// </summary>
        public Button Button => this.button ?? (this.button = UnityUtility.GetComponent<Button>(this.gameObject));

        public Text ButtonText => this.buttonText;

        public Image ButtonImage => this.buttonImage;

        private void Awake()
        {
            // ObserveEveryValueChanged checks interactable each frame and emits when it changes.
            // AddTo ties the subscription to this object's destruction, and the direct call below
            // applies the current state without waiting for a change.
            this.Button.ObserveEveryValueChanged(x => x.interactable).Subscribe(x =>
            {
                this.ButtonUpdate(x);
            }).AddTo(this);
            this.ButtonUpdate(this.Button.interactable);
        }

        private void ButtonUpdate(bool interactable)
        {
            // With interactableUpdate off, nothing changes. With it on, buttonImage and buttonText
            // must both be assigned.
            if (this.interactableUpdate)
            {
                this.buttonImage.sprite = !interactable ? this.disableSprite : this.enableSprite;
                this.buttonText.color = !interactable ? this.disableTextColor : this.enableTextColor;
            }
        }
    }
}
