/*
 * Displays one labelled value row on the result screen. The row's type picks both the title colour
 * and the background sprite, and the effect controller is exposed so the caller can play the
 * slide-in itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using UniRx;

using Modules.Effect;
using Modules.PackedSprite;



namespace Torrenia.Fc.FlappyCircus
{
    public class ResultContentItemView : MonoBehaviour
    {
        [SerializeField]
        private Text titleText = null;

        [SerializeField]
        private Text valueText = null;

        [SerializeField]
        private SpriteAtlasImage background = null;

        [SerializeField]
        private EffectController effectController;

        [SerializeField]
        private Color[] titleColors = null;

        [SerializeField]
        private string[] spriteNames = null;

        public EffectController EffectController => effectController;

        public void SetParams(ResultItemInfo info)
        {
            this.titleText.text = info.title;
            // The enum value is used as an array index, so titleColors and spriteNames need one
            // entry for every ResultItemInfoType value, in enum order.
            this.titleText.color = this.titleColors[(int) info.type];
            this.valueText.text = info.value;

            this.background.SpriteName = this.spriteNames[(int) info.type];
            this.background.Apply();
        }

        public IObservable<UniRx.Unit> Show()
        {
            return this.effectController.Play("SlideIn");
        }
    }  
}
