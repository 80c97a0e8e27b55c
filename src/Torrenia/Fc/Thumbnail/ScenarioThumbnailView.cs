/*
 * Thumbnail view for scenario lists that subscribes only to the card frame and card thumbnail
 * events of the base view. The thumbnail is taken from ThumbnailSpriteManager by card id with type
 * CARD, the same key under which ScenarioCharacterEpisordView.LoadAssetBundle registers card
 * sprites, so those sprites must be registered before the view is shown. The frame sprite is
 * chosen from the card's element and its thumbnail frame rarity.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Torrenia.Fc.Card;

namespace Torrenia.Fc.Thumbnail
{
    public class ScenarioThumbnailView : ThumbnailBaseView
    {
        /// <summary>
        /// 不要なアクションをセットしない
        /// </summary>
        protected override void setActions()
        {
            // Only these two card subscriptions are made; other base view actions are not set up
            // here.
            OnSetFrameImage(ThumbnailType.Card).Subscribe( x => setCardFrameImage(x) ).AddTo(this);
            OnSetThumbnailImage(ThumbnailType.Card).Subscribe( x => setCardThumbnailImage(x) ).AddTo(this);
        }

        #region setThumbnailImage
        private void setCardThumbnailImage(ThumbnailBaseInfo baseInfo) {
            // Looks up by card id, so cards sharing an id share one sprite.
            _thumbnail.sprite = CommonObject.Instance._ThumbnailSpriteManager.getThumbnailSprite(baseInfo._Card.getId(CardInfo.CardStatusId.CardId), ThumbnailSpriteManager.ThumbnailType.CARD);
        }
        #endregion

        #region setFrameImage
        /// <summary>
        /// フレーム画像ファイルの取得
        /// </summary>
        /// <param name="baseInfo">サムネイル情報</param>
        private void setCardFrameImage(ThumbnailBaseInfo baseInfo) {
            CardInfo cardInfo            = baseInfo._Card;
            ElementInfo.Element element           = ElementInfo.getElementType(cardInfo.getStatus(CardInfo.CardStatus.Element));
            // The rarity is mapped to a frame rarity, which together with the element selects the
            // frame sprite.
            RarityInfo.CardRarity cardRarity = RarityInfo.getThumbnailFrameRarity(baseInfo._Card.getStatus(CardInfo.CardStatus.Rarity));
            // The frame is enabled here, so it appears only after a card frame event has been
            // handled.
            _frame.enabled = true;
            _frame.sprite  = CommonObject.Instance._ThumbnailSpriteManager.getThumbnailFrameSprite(element, cardRarity);
        }
        #endregion

        /// <summary>
        /// 不要な処理の除外
        /// </summary>
        public override void clear()
        {
            // Only the base clearing runs; this view adds nothing of its own.
            base.clear();
        }
    }
}
