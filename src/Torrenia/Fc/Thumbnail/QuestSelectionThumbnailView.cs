/*
 * Sets up a thumbnail view for quest selection. setActions subscribes handlers to the frame and
 * thumbnail image streams for cards and items, and AddTo ties each subscription to this component.
 * Card thumbnails are looked up by card id in the shared ThumbnailSpriteManager. Card frames are
 * chosen from the element type and the frame rarity. Item thumbnails and frames use the base class
 * defaults.
 */
using UnityEngine;
using UnityEngine.Events;
using UniRx;

namespace Torrenia.Fc.Thumbnail{
	public class QuestSelectionThumbnailView : ThumbnailBaseView {
		protected override void setActions()
		{
			OnSetFrameImage(ThumbnailType.Card).
				Subscribe(x =>{
                    setCardFrameImage(x);
				}).
				AddTo(this);
			OnSetThumbnailImage(ThumbnailType.Card).
				Subscribe(x =>{
					setCardThumbnailImage(x);
				}).
				AddTo(this);
			OnSetFrameImage(ThumbnailType.Item).
				Subscribe(x =>{
					setItemFrameDefault(x);
				}).
				AddTo(this);
			OnSetThumbnailImage(ThumbnailType.Item).
				Subscribe(x =>{
					setItemThumbnailDefault(x);
				}).
				AddTo(this);
		}

		private void setCardThumbnailImage(ThumbnailBaseInfo baseInfo){
			_thumbnail.sprite = CommonObject.Instance._ThumbnailSpriteManager.
				getThumbnailSprite(
					baseInfo._Card.getId(Fc.Card.CardInfo.CardStatusId.CardId), 
					ThumbnailSpriteManager.ThumbnailType.CARD
                );
		}

        private void setCardFrameImage(ThumbnailBaseInfo baseInfo){
			var card = baseInfo._Card;
            // A card whose element passes isCompositionDxMaterialElement gets no new frame sprite,
            // so _frame keeps its current sprite.
            if(!CardElement.isCompositionDxMaterialElement(card.getStatus(Fc.Card.CardInfo.CardStatus.Element)))
            {
    			var elementtype = Fc.Card.ElementInfo.getElementType(baseInfo._Card.getStatus(Fc.Card.CardInfo.CardStatus.Element));
    			// The card's rarity goes through getThumbnailFrameRarity first, and that frame
    			// rarity, not the raw value, is used to pick the sprite.
    			var raritytype = Fc.Card.RarityInfo.getThumbnailFrameRarity(baseInfo._Card.getStatus(Fc.Card.CardInfo.CardStatus.Rarity));
    			_frame.sprite = CommonObject.Instance._ThumbnailSpriteManager.
    				getThumbnailFrameSprite(elementtype, raritytype);
            }
		}
        public override void clear(){
            base.clear();
        }
	}
}
