/*
 * Shows a page indicator with an enabled or a disabled sprite. SetState loads both sprites by name
 * through one image loader, setting its asset name before each load, and keeps them; a sprite that
 * loads as null is tried again on the next call.
 */
using UnityEngine;
using UnityEngine.UI;
using Modules.ResourcesLoader;

namespace Torrenia.Fc
{
    public class PageIconView : MonoBehaviour
    {
        [SerializeField]
        private string enableSpriteName;
        [SerializeField]
        private string disableSpriteName;

        [SerializeField]
        private Image iconImage;

        [SerializeField]
        private ResourcesImageLoader imageLoader;

        private Sprite enableSprite;
        private Sprite disableSprite;

        public void SetState(bool state)
        {
            if(enableSprite == null)
            {
                imageLoader.AssetName = enableSpriteName;
                enableSprite = imageLoader.Load();
            }
            if(disableSprite == null)
            {
                imageLoader.AssetName = disableSpriteName;
                disableSprite = imageLoader.Load();
            }

            iconImage.sprite = state ? enableSprite : disableSprite;
        }
    }
}
