/*
 * Thumbnail for the composition base that adds a limit-break badge on top of the base view's
 * update. When a card is present and its element passes the composition-base test, the badge
 * sprite is picked from the card's current and maximum limit-break counts; otherwise the badge is
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Thumbnail
{
			public class CardCompositionMaterialBaseThumbnailView : ThumbnailBaseView
			{
						#region SerializeField

						[SerializeField]
						private Image _limitBreak = null;

						#endregion // SerializeField

						public CardCompositionMaterialBaseThumbnailView ()
						{
						}

						#region public Method

						public void initialize ()
						{
						}

						public override void UpdateView<T> (T info)
						{
									base.UpdateView (info);
									// With no card present, the badge keeps whatever state it had
									// before.
									if (_baseInfo._isExistCard) {
												ThumbnailSpriteManager spriteManager = CommonObject.Instance._ThumbnailSpriteManager;
												int ib;
												int im;
												if (Card.ElementInfo.isCompositionBaseElement (info._Card.getStatus (Card.CardInfo.CardStatus.Element))) {
																ib = _baseInfo._Card.getStatus (Card.CardInfo.CardStatus.LimitBreakCount);
																im = _baseInfo._Card.getStatus (Card.CardInfo.CardStatus.LimitBreakMaxCount);
																_limitBreak.enabled = true;
																_limitBreak.sprite = spriteManager.getLimitBreakSprite (ib, im);
												} else {
																_limitBreak.enabled = false;
												}
									}
						}

						#endregion // public Method
			}
}
