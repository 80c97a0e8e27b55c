/*
 * Switches an on/off flag each time the button is clicked, through a UniRx click stream, and shows
 * onImage exactly while the flag is on. The subscription is tied to this component's lifetime by
 * AddTo.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Extensions;

namespace Torrenia.Fc.Scenario
{
    public class ScenarioAutoButton : MonoBehaviour
    {

        [SerializeField]
        private Button button;

        [SerializeField]
        private Image onImage;

        private bool isAuto;

        /// <summary>
        /// 初期化処理
        /// </summary>
        public void Initialize()
        {
            // Each call subscribes again, so calling this twice would toggle twice per click and
            // leave the flag unchanged.
            button.OnClickAsObservable().Subscribe(_ => SetIsAuto()).AddTo(this);
        }

        /// <summary>
        /// isAutoを変更する処理
        /// </summary>
        public void SetIsAuto()
        {
            // Flips the flag, for example false to true, and shows the on image to match.
            isAuto = !isAuto;
            if (isAuto)
                onImage.SetActive(true);
            else
                onImage.SetActive(false);
        }

        /// <summary>
        /// isAutoを変更する処理
        /// </summary>
        public void SetIsAuto(bool isAuto)
        {
            // Sets the flag to a given value instead of flipping it, so repeated calls with the
            // same value change nothing.
            this.isAuto = isAuto;
            if (this.isAuto)
                onImage.SetActive(true);
            else
                onImage.SetActive(false);
        }
    }
}
