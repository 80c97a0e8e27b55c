/*
 * Fills one detail image slot of a draw: the period text and its visibility, the card detail
 * object, and the image sprite read from the shared detail bundle loader by the model's id and
 * count.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc
{
    namespace Gacha
    {
        /// <summary>
        /// ガチャ詳細画像表示クラス
        /// </summary>
        public class GachaDetailImageView : MonoBehaviour
        {
            [SerializeField] 
            GameObject _cardDetailObject;
            
            [SerializeField]
            GameObject _priodObject;

            [SerializeField]
            Text _textPriod;

            [SerializeField]
            Image _imageDetail;

            [SerializeField]
            RectTransform _imageDetailRectTransform;
            
            public void setView(GachaDetailImageModel model, bool isRecommendBtn)
            {

                _textPriod.text = model._priodText;
                _priodObject.SetActive(model._isPriod);

                // The card detail object follows the caller's flag and does not depend on the
                // model.
                _cardDetailObject.SetActive(isRecommendBtn);

                // The sprite comes from the bundle loaded for model._id, under the name mbg_ plus
                // the two-digit count.
                var sprite = CommonObject.Instance._Gachadetailassetbandlemanager.getMultipleSprite(model._id, model._count);

                // A null sprite leaves the image and the slot size as they were.
                if (sprite != null)
                {
                    //期間中でない場合のみ高さを調整する
                    if (!model._isPriod)
                    {
                        // The slot keeps its width and takes the pixel height of the sprite's
                        // texture, so a texture 640 pixels tall makes the slot 640 units high.
                        var height = sprite.texture.height;
                        _imageDetailRectTransform.sizeDelta = new Vector2(_imageDetailRectTransform.sizeDelta.x, height);
                    }
                    _imageDetail.sprite = sprite;
                }

            }

        }
    }
}
