using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.Card.CardDetailWindow
{
    /**
     キャラカード詳細画像
     */
    public class CardCharaImage : MonoBehaviour
    {
        [SerializeField] Image _image;

        /// <summary>
        /// Shows the card's detail art, loading its asset bundle first when it is not yet cached.
        /// </summary>
        public void setImage(ThumbnailBaseInfo info)
        {
            StartCoroutine(setDetailCardImage(info._Card._CardMaster.CardId));
        }

        /// <summary>
        /// Hides the image and lets go of its sprite.
        /// </summary>
        public void DestroyImage()
        {
            _image.sprite = null;
            _image.enabled = false;
        }

        IEnumerator setDetailCardImage(int cardId)
        {
            Sprite sp = CardAssetBundleManager.getCardDetailSprite(cardId);
            if (sp == null)
            {
                yield return StartCoroutine(CommonObject.Instance._CardAssetBundleManager.load(
                    AssetBundleUseBase.AssetBundleDataKey.CardDetail, cardId, true));
                sp = CardAssetBundleManager.getCardDetailSprite(cardId);
            }
            _image.sprite = sp;
            _image.enabled = true;
        }
    }
}
