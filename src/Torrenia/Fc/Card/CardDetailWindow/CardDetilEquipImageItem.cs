/*
 * Holds the equipment art and limit-break badge images for a card detail view.
 */
using UnityEngine;
using UnityEngine.UI;
using Extensions;

namespace Torrenia.Fc.Card.CardDetailWindow
{
    /**
     カード詳細装備画像のスクリプト
     */
    public class CardDetilEquipImageItem : MonoBehaviour
    {
        [SerializeField] Image _equipimage;
        [SerializeField] Image _equiplimitbreak;

        /// <summary>
        /// A null sprite leaves the current art in place.
        /// </summary>
        public void setImage(Sprite sprite)
        {
            if (sprite != null)
            {
                _equipimage.sprite = sprite;
            }
        }

        public void setLimitbreakImage(Sprite sprite)
        {
            // The badge is shown only while a sprite is given; null hides it.
            if (sprite != null)
            {
                _equiplimitbreak.SetActive(true);
                _equiplimitbreak.sprite = sprite;
            }
            else
            {
                _equiplimitbreak.SetActive(false);
            }
        }
    }
}
