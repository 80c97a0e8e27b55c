/*
 * Shows a card or item thumbnail sprite in an Image and, for cards only, a frame picked from the
 * card's rarity and element in master data. Callers call SetThumbnail, which fetches the sprite
 * and then either sets up or hides the frame. The size helpers go through a RectTransform that is
 * looked up once and cached. Frame sprites are loaded from Resources on the first card and kept
 * for later calls.
 */
using System.Linq;
using Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc
{
    /// <summary>
    /// サムネイル
    /// </summary>
    public class ThumbnailView : MonoBehaviour
    {
        [SerializeField] private Image image;
        [SerializeField] private Image frameImage;
        [SerializeField] private Sprite defaultThumbnail;
        [SerializeField] private Sprite defaultFrame;

        private RectTransform rectTransform;
        private Sprite[] frameSprites;

        /// <summary>
        /// Looked up on first access and reused afterward.
        /// </summary>
        public RectTransform RectTransform => rectTransform ?? (rectTransform = UnityUtility.GetComponent<RectTransform>(gameObject));

        /// <summary>
        /// サムネイルの設定
        /// </summary>
        public void SetThumbnail(ThumbnailType type, int id)
        {
            // Any type other than Card or Item keeps the default sprite and leaves the frame as it
            // was.
            Sprite sprite = defaultThumbnail;
            switch (type)
            {
                case ThumbnailType.Card:
                    sprite = CardAssetBundleManager.getCardThumbnailSprite(id);
                    SetFrame(id);
                    break;
                case ThumbnailType.Item:
                    sprite = ItemAssetBundleManager.getSprite(id, ItemAssetBundleManager.ThumbnailType.Default);
                    HideFrame();
                    break;
            }

            image.sprite = sprite;
            // The image is hidden when the loader returned null, so a missing asset leaves a blank
            // slot.
            UnityUtility.SetActive(image.gameObject, image.sprite != null);
        }

        public void SetSize(Vector2 size)
        {
            RectTransform.SetSize(size);
        }

        public void SetSize(float width, float height)
        {
            RectTransform.SetSize(new Vector2(width, height));
        }

        /// <summary>
        /// 枠の設定
        /// </summary>
        private void SetFrame(int id)
        {
            var masterPara = CacheMasterDataManager.getCardMasterByPrimaryKey(id);

            // カード情報の取得
            var rarity = masterPara.GetIntegerForKey(DefsJsonKey.Thumbnail.ThumbnailMaster.RARITY);
            var element = masterPara.GetIntegerForKey(DefsJsonKey.Thumbnail.ThumbnailMaster.ELEMENT);

            //カードのレア度と属性でファイル名を決定
            if(frameSprites == null)
            {
                // Loaded once per instance; later cards only search this cached array.
                frameSprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.THUMBNAIL_PATH);
            }
            string frameName = CardElement.getElementType(element) + "_" + CreateThumbnailNodeController.getRarity(rarity);

            // Exact name match. With no match the default frame is shown instead of the frame
            // being hidden.
            Sprite sprite = frameSprites.FirstOrDefault(x => x.name == frameName);

            frameImage.sprite = sprite ?? defaultFrame;
            UnityUtility.SetActive(frameImage.gameObject, true);
        }

        /// <summary>
        /// 枠の非表示
        /// </summary>
        private void HideFrame()
        {
            frameImage.sprite = defaultFrame;
            UnityUtility.SetActive(frameImage.gameObject, false);
        }
    }
}
