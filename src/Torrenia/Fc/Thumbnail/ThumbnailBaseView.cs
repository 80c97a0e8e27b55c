using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Torrenia.Fc.Card;

namespace Torrenia.Fc.Thumbnail
{
    /// <summary>
    /// A thumbnail: an image and its frame. UpdateView keeps the info and sends it to the frame
    /// and image actions of its type; setActions wires those actions once, before the first
    /// update (by default the card, equipment and item defaults).
    /// </summary>
    public class ThumbnailBaseView : MonoBehaviour
    {
        [SerializeField]
        protected Image _thumbnail;
        [SerializeField]
        protected Image _frame;

        protected ThumbnailBaseInfo _baseInfo;

        private Dictionary<ThumbnailType, Subject<ThumbnailBaseInfo>> _onSetFrameImage;
        private Dictionary<ThumbnailType, Subject<ThumbnailBaseInfo>> _onSetThumbnailImage;

        protected virtual void setActions()
        {
            OnSetThumbnailImage(ThumbnailType.Card).Subscribe(x => setCardThumbnailDefault(x)).AddTo(this);
            OnSetFrameImage(ThumbnailType.Card).Subscribe(x => setCardFrameDefault(x)).AddTo(this);
            OnSetThumbnailImage(ThumbnailType.Equipment).Subscribe(x => setEquipThumbnailDefault(x)).AddTo(this);
            OnSetFrameImage(ThumbnailType.Equipment).Subscribe(x => setEquipmentFrameDefault(x)).AddTo(this);
            OnSetThumbnailImage(ThumbnailType.Item).Subscribe(x => setItemThumbnailDefault(x)).AddTo(this);
            OnSetFrameImage(ThumbnailType.Item).Subscribe(x => setItemFrameDefault(x)).AddTo(this);
        }

        protected IObservable<ThumbnailBaseInfo> OnSetFrameImage(ThumbnailType type)
        {
            return getSubject(ref _onSetFrameImage, type);
        }

        protected IObservable<ThumbnailBaseInfo> OnSetThumbnailImage(ThumbnailType type)
        {
            return getSubject(ref _onSetThumbnailImage, type);
        }

        private Subject<ThumbnailBaseInfo> getSubject(ref Dictionary<ThumbnailType, Subject<ThumbnailBaseInfo>> subjects, ThumbnailType type)
        {
            if (null == subjects)
            {
                subjects = new Dictionary<ThumbnailType, Subject<ThumbnailBaseInfo>>();
            }
            if (!subjects.ContainsKey(type))
            {
                subjects.Add(type, new Subject<ThumbnailBaseInfo>());
            }
            return subjects[type];
        }

        public virtual void UpdateView<T>(T info) where T : ThumbnailBaseInfo
        {
            if (null == _onSetFrameImage)
            {
                // The first update wires the actions; the frame table then exists even when the
                // subclass wired image actions only.
                _onSetFrameImage = new Dictionary<ThumbnailType, Subject<ThumbnailBaseInfo>>();
                setActions();
            }
            _baseInfo = info;
            if (null == info)
            {
                return;
            }
            if (_onSetFrameImage.ContainsKey(info._Type))
            {
                _onSetFrameImage[info._Type].OnNext(info);
            }
            if (null != _onSetThumbnailImage && _onSetThumbnailImage.ContainsKey(info._Type))
            {
                _onSetThumbnailImage[info._Type].OnNext(info);
            }
        }

        /// <summary>
        /// Empties the image and hides the frame, so a reused view shows nothing old.
        /// </summary>
        public virtual void clear()
        {
            _thumbnail.sprite = null;
            _frame.sprite = null;
            _frame.enabled = false;
        }

        protected void setCardThumbnailDefault(ThumbnailBaseInfo baseInfo)
        {
            _thumbnail.sprite = CommonObject.Instance._ThumbnailSpriteManager.getThumbnailSprite(baseInfo._Card.getId(CardInfo.CardStatusId.CardId), ThumbnailSpriteManager.ThumbnailType.CARD);
        }

        protected void setCardFrameDefault(ThumbnailBaseInfo baseInfo)
        {
            ElementInfo.Element element = ElementInfo.getElementType(baseInfo._Card.getStatus(CardInfo.CardStatus.Element));
            RarityInfo.CardRarity rarity = RarityInfo.getThumbnailFrameRarity(baseInfo._Card.getStatus(CardInfo.CardStatus.Rarity));
            _frame.enabled = true;
            _frame.sprite = CommonObject.Instance._ThumbnailSpriteManager.getThumbnailFrameSprite(element, rarity);
        }

        protected void setEquipThumbnailDefault(ThumbnailBaseInfo baseInfo)
        {
            _thumbnail.sprite = CommonObject.Instance._ThumbnailSpriteManager.getEquipThumbnailSprite(baseInfo._Card.getId(CardInfo.CardStatusId.EquipmentId));
        }

        protected void setEquipmentFrameDefault(ThumbnailBaseInfo baseInfo)
        {
            _frame.enabled = true;
            _frame.sprite = CommonObject.Instance._ThumbnailSpriteManager.getThumbnailEquipFrameSprite(RarityInfo.getThumbnailFrameRarity(baseInfo._Card.getStatus(CardInfo.CardStatus.Rarity)));
        }

        /// <summary>
        /// An item's id stands where a card's does.
        /// </summary>
        protected void setItemThumbnailDefault(ThumbnailBaseInfo baseInfo)
        {
            _thumbnail.sprite = CommonObject.Instance._ThumbnailSpriteManager.getThumbnailSprite(baseInfo._Card.getId(CardInfo.CardStatusId.CardId), ThumbnailSpriteManager.ThumbnailType.ITEM);
        }

        /// <summary>
        /// Items have no frame.
        /// </summary>
        protected void setItemFrameDefault(ThumbnailBaseInfo baseInfo)
        {
            _frame.enabled = false;
        }
    }
}
