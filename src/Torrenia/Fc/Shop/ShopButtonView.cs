/*
 * A single shop button. SetButtonInfo picks the sprite from the button type, sets the label and
 * subscribes to clicks once, so later calls only replace the info that the click handler reads.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Shop
{
    public class ShopButtonView : MonoBehaviour
    {
        [SerializeField] private Image buttonImage;
        [SerializeField] private Text buttonText;
        [SerializeField] private ButtonExtension button;
        [SerializeField] private Sprite normalImage;
        [SerializeField] private Sprite paymentImage;

        private ShopButtonInfo buttonInfo;
        private bool initialized;

        public void SetButtonInfo(ShopButtonInfo info)
        {
            // Each call applies the given info, such as from a recycled scroll row.
            this.buttonInfo = info;

            // A null info changes nothing on screen, but buttonInfo is still set to null.
            if (this.buttonInfo != null)
            {
                switch (this.buttonInfo.Type)
                {
                case ShopButtonInfo.ButtonType.Free:
                    this.buttonImage.sprite = normalImage;
                    break;
                case ShopButtonInfo.ButtonType.Payment:
                    this.buttonImage.sprite = paymentImage;
                    break;
                }
                this.buttonText.text = this.buttonInfo.Name;

                // The handler reads buttonInfo when the click happens, so one subscription serves
                // every info assigned later.
                if (!this.initialized)
                {
                    this.button.Button.OnClickAsObservable()
                        .Subscribe(_ => this.ButtonAction())
                        .AddTo(this);
                }

                this.initialized = true;
            }
        }

        private void ButtonAction()
        {
            // The action receives this ShopButtonInfo as its object argument.
            this.buttonInfo.ButtonAction.Invoke(buttonInfo);
        }
    }
}
