/*
 * Displays one how-to page, whose sprite the list view sets after loading it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc
{
    public class HowToListItem : MonoBehaviour
    {
        [SerializeField]
        private Image howToImage;

        public void SetImage(Sprite sprite)
        {
            howToImage.sprite = sprite;
        }
    }
}
