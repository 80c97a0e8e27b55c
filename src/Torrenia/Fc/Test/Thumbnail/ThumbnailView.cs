/*
 * Shows an item thumbnail with a frame chosen from master data. SetThumbnail wraps the sprite
 * cache's coroutine lookup in an observable and passes the fetched sprite to the SetSprite
 * coroutine. SetSprite picks a frame by item type, id and flags before it assigns the sprite. The
 * frame helpers read card or equipment master data and fall back to the default frame when no
 * entry is found.
 */
using System;
using Torrenia.Fc.Equipment;
using Torrenia.Fc.Master;
using Torrenia.Fc.SpriteCache;
using Extensions;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.Test.Thumbnail
{
    using Image = UnityEngine.UI.Image;

    public class ThumbnailView : MonoBehaviour
    {
        [SerializeField]
        private Image image;
        [SerializeField]
        private Image frameImage;

        private RectTransform rectTransform;

        public RectTransform RectTransform { get { return rectTransform ?? (rectTransform = UnityUtility.GetComponent<RectTransform>(gameObject)); } }

        public void SetSize( float width , float height )
        {
            RectTransform.SetSize(new Vector2( width,height ));
        }

        /// <summary>
        /// Nothing runs until the returned stream is subscribed; the fetch and the sprite
        /// assignment then run in that order, and the stream emits Unit when they finish.
        /// </summary>
        public IObservable<Unit> SetThumbnail(ItemType type, int id, bool isSecret =false,bool isHideFrame = false)
        {
            return Observable.FromCoroutine<Sprite>(observer =>
                                 SpriteCacheManager._ThumbnailSpriteCache.GetThumbnail(observer, type, id))
                             .SelectMany(x => SetSprite(x, type , id, isSecret ,isHideFrame))
                             .AsUnitObservable();
        }

        /// <summary>
        /// Secret wins over everything: the hidden thumbnail is shown even when a sprite was found.
        /// A null sprite changes nothing unless the type is Equipment, which gets the no-equipment
        /// image.
        /// </summary>
        private IEnumerator SetSprite(Sprite thumbnail, ItemType type, int id, bool isSecret ,bool isHideFrame =false)
        {
            if (thumbnail != null && !isSecret)
            {
                switch (type)
                {
                    case ItemType.Card:
                        SetFrameCard(id);
                        break;
                    case ItemType.Equipment:
                        if (id == 0)
                        {
                            SetNoEquipment();
                        }
                        else
                        {
                            SetFrameEquipment(id);
                        }
                        break;
                    case ItemType.Item:
                        HideFrame();
                        break;
                    default:
                        SetDefaultThumbnail();
                        break;

                }
                // This runs after the switch, so it replaces any image sprite the switch set. For
                // example, Equipment id 0 ends up showing the fetched sprite with the default
                // frame, not the no-equipment image.
                if (image != null)
                {
                    image.sprite = thumbnail;
                }
            }
            else if(isSecret)
            {
                SetDefaultThumbnail();
            }
            else if(type == ItemType.Equipment)
            {
                SetNoEquipment();
            }

            // Checked last, so it overrides any frame chosen above, including card and equipment
            // frames.
            if(isHideFrame)
            {
                HideFrame();
            }
            // The assignments above finish before this single one-frame yield, after which the
            // coroutine ends.
            yield return null;
        }

        /// <summary>
        /// When data is given, its element and rarity are used directly; otherwise the card is
        /// looked up by id, and an unknown id gets the default frame.
        /// </summary>
        private void SetFrameCard(int id, CardMasterData data =null)
        {
            UnityUtility.SetActive(frameImage, true);

            Sprite frame = null;
            if (data != null)
            {
                var rarity = data.Rarity;
                var element = (int)data.Element;

                frame = ThumbnailSpriteCache.getThumbnailFrameSprite(element, rarity);
                
            }
            else
            {
                var card = CardMaster.GetMasterByCardId(id);
                if (card != null)
                {
                    var rarity = card.Rarity;
                    var element = (int)card.Element;

                    frame = ThumbnailSpriteCache.getThumbnailFrameSprite(element, rarity);
                }
                else
                {
                    frame = ThumbnailSpriteCache._DefaultFrame;
                }
            }

            if (frame != null && frameImage != null)
            {
                frameImage.sprite = frame;
            }
        }

        public void SetDefaultThumbnail()
        {
            image.sprite = ThumbnailSpriteCache._HiddenThumbnail;
            frameImage.sprite = ThumbnailSpriteCache._DefaultFrame;
        }

        /// <summary>
        /// Leaves the frame at the default sprite and inactive; SetFrameCard and SetFrameEquipment
        /// reactivate it.
        /// </summary>
        private void HideFrame()
        {
            frameImage.sprite = ThumbnailSpriteCache._DefaultFrame;
            UnityUtility.SetActive(frameImage.gameObject, false);
        }

        /// <summary>
        /// The frame comes from the equipment's element and rarity. An id missing from the master
        /// gets the default frame, and a null sprite from the cache leaves the current frame
        /// unchanged.
        /// </summary>
        private void SetFrameEquipment(int id)
        {
            UnityUtility.SetActive(frameImage.gameObject, true);

            Sprite frame = null;
            var equip = EquipmentMaster.GetMasterByEquipmentId(id);
            if (equip != null)
            {
                var element = equip.Element;
                var rarity = equip.Rarity;

                frame = ThumbnailSpriteCache.getThumbnailEquipFrameSprite(element, rarity);
            }
            else
            {
                frame = ThumbnailSpriteCache._DefaultFrame;
            }

            if (frame != null && frameImage != null)
            {
                frameImage.sprite = frame;
            }
        }

        /// <summary>
        /// Changes only sprites, not frame visibility, so a frame hidden earlier stays hidden.
        /// </summary>
        private void SetNoEquipment()
        {
            image.sprite = ThumbnailSpriteCache._NoEquipmentFrame;
            frameImage.sprite = ThumbnailSpriteCache._DefaultFrame;
        }
    }
}
