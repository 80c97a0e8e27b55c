/*
 * Shows an equipment card's detail art and limit-break badge. setImage keeps the thumbnail, then
 * chained coroutines resolve both sprites and hand them to the image item, which is made visible
 * only afterwards. A missing detail sprite triggers an asset bundle load before a second lookup.
 */
using System.Collections;
using UnityEngine;
using Extensions;
using Torrenia.Fc.Test.Thumbnail;
using Torrenia.Fc.SpriteCache;

namespace Torrenia.Fc.Card.CardDetailWindow
{
    /**
     装備カード詳細画像
     */
    public class CardDetailEquipmentImage : MonoBehaviour
    {
        [SerializeField]CardDetilEquipImageItem _equipmentImageItem;

        /// <summary>
        /// Last thumbnail given; it stays set when setImage receives null, until DefaultSetting
        /// clears it.
        /// </summary>
        ThumbnailBaseInfo _thumbnail = null;

        /// <summary>
        /// Hides the image item and forgets the thumbnail, so the next setImage(null) shows the
        /// card back.
        /// </summary>
        public void DefaultSetting()
        {
            _equipmentImageItem.SetActive(false);
            _thumbnail = null;
        }

        public IEnumerator setImage(ThumbnailBaseInfo info)
        {
            if (info != null)
            {
                _thumbnail = info;
            }
            // Yielding on the nested coroutine makes callers wait until the sprites are applied.
            yield return StartCoroutine(setData());
        }

        IEnumerator setData()
        {
            yield return StartCoroutine(setDetailCardImage(_thumbnail));
        }

        IEnumerator setDetailCardImage(ThumbnailBaseInfo info)
        {
            Sprite sp = null;
            Sprite limitSprite = null;

            int id = 0;
            int limitBreakCount = 0;
            int limitBreakMaxCount = 0;
            // The limit-break sprite is chosen from the current count against the master's
            // maximum.
            if (info != null)
            {
                id = info._Equipment._EquipmentMaster.EquipmentId;
                limitBreakCount = info._Equipment._UserEquipment._LimitBreakCount;
                limitBreakMaxCount = info._Equipment._EquipmentMaster.LimitMaxCount;
                sp = EquipmentAssetBundleManager.getCardDetailSprite(id);
                limitSprite = ThumbnailSpriteExpansionCache.getLimitBreakSprite(limitBreakCount, limitBreakMaxCount);
            }
            else
            {
                sp = Resources.Load<Sprite>("Atlas/card_back");
                limitSprite = null;
            }


            // Sprite absent from the loaded bundles: rebuild the thumbnail from its type and id to
            // get the asset URL, register it, load, then look it up again.
            if (sp == null)
            {
                ThumbnailBaseInfo data = new ThumbnailBaseInfo();
                data.DeSerialize(info._Type, id);
                string url = data._Equipment._EquipmentMaster.EquipmentCardAssetUrl;
                AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail, url);
                yield return StartCoroutine(CommonObject.Instance._EquipAssetBundleManager.load(
                    AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail, id, true));
                sp = EquipmentAssetBundleManager.getCardDetailSprite(id);
            }

            // setImage ignores a null sprite, so the previous art then stays.
            _equipmentImageItem.setImage(sp);
            _equipmentImageItem.setLimitbreakImage(limitSprite);
            _equipmentImageItem.SetActive(true);
        }
    }
}
