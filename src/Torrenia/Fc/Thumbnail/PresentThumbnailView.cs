/*
 * Thumbnail view for presents: setActions subscribes a frame handler and an image handler for each
 * of card, item and equipment to the streams ThumbnailBaseView offers. Card images and frames come
 * from the id, element and rarity in ThumbnailBaseInfo's _Card through the shared sprite manager,
 * equipment frames use rarity only, and items go to setItemFrameDefault and
 * setItemThumbnailDefault.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;
namespace Torrenia.Fc.Thumbnail
{
    public class PresentThumbnailView : ThumbnailBaseView
    {
        protected override void setActions()
        {
            OnSetFrameImage(Thumbnail.ThumbnailType.Card)
                .Subscribe(x => { this.setCardFrameImage(x); })
                .AddTo(this);

            OnSetThumbnailImage(Thumbnail.ThumbnailType.Card)
                .Subscribe(x => { this.setCardThumbnailImage(x); })
                .AddTo(this);

            OnSetFrameImage(Thumbnail.ThumbnailType.Item)
                .Subscribe(x => { this.setItemFrameDefault(x); })
                .AddTo(this);

            OnSetThumbnailImage(Thumbnail.ThumbnailType.Item)
                .Subscribe(x => { this.setItemThumbnailDefault(x); })
                .AddTo(this);

            OnSetThumbnailImage(Thumbnail.ThumbnailType.Equipment)
                .Subscribe(x => { this.setEquipmentThumbnailImage(x); })
                .AddTo(this);

            OnSetFrameImage(Thumbnail.ThumbnailType.Equipment)
                .Subscribe(x => { this.setEquipmentFrameImage(x); })
                .AddTo(this);
        }

        private void setCardThumbnailImage(ThumbnailBaseInfo baseInfo)
        {
            _thumbnail.sprite = CommonObject.Instance._ThumbnailSpriteManager.getThumbnailSprite(baseInfo._Card.getId(Card.CardInfo.CardStatusId.CardId), ThumbnailSpriteManager.ThumbnailType.CARD);
        }

        private void setEquipmentThumbnailImage(ThumbnailBaseInfo baseInfo)
        {
            // Equipment reads its id through the card id slot of _Card, the same field the card
            // path uses.
            _thumbnail.sprite = CommonObject.Instance._ThumbnailSpriteManager.getEquipThumbnailSprite(baseInfo._Card.getId(Card.CardInfo.CardStatusId.CardId));
        }


        private void setCardFrameImage(ThumbnailBaseInfo baseInfo)
        {
            // Element and rarity together pick the frame sprite.
            Torrenia.Fc.Card.ElementInfo.Element element = Torrenia.Fc.Card.ElementInfo.getElementType(baseInfo._Card.getStatus(Torrenia.Fc.Card.CardInfo.CardStatus.Element));
            Torrenia.Fc.Card.RarityInfo.CardRarity rarity= Torrenia.Fc.Card.RarityInfo.getThumbnailFrameRarity(baseInfo._Card.getStatus(Torrenia.Fc.Card.CardInfo.CardStatus.Rarity));
            
            _frame.enabled = true;
            _frame.sprite = CommonObject.Instance._ThumbnailSpriteManager.getThumbnailFrameSprite(element, rarity);
        }

        private void setEquipmentFrameImage(ThumbnailBaseInfo baseInfo)
        {
            // Only rarity is used, so equipment frames do not vary by element.
            Torrenia.Fc.Card.RarityInfo.CardRarity rarity = Torrenia.Fc.Card.RarityInfo.getThumbnailFrameRarity(baseInfo._Card.getStatus(Torrenia.Fc.Card.CardInfo.CardStatus.Rarity));

            _frame.enabled = true;
            _frame.sprite = CommonObject.Instance._ThumbnailSpriteManager.getThumbnailEquipFrameSprite(rarity);
        }

        public override void clear()
        {
            // Adds nothing to the base clear.
            base.clear();
            return;
        }
    }
}
