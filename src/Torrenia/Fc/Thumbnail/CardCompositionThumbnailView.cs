/*
 * Sets a composition thumbnail's badge sprites from the shared sprite manager, and for the in-use
 * badge picks the card sprite for CARD and the other-card sprite for any other type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Thumbnail
{
    public class CardCompositionThumbnailView : Test.Thumbnail.Thumbnail
    {
        [SerializeField]
        private Image _limitBreak;

        [SerializeField]
        private Text _statusText;

        [SerializeField]
        private Image _keyLock;

        [SerializeField]
        private Image _using;

        [SerializeField]
        private Image _new;

        [SerializeField]
        private Image _equippedIcon;

        public void initialize ( Defs.CardType cardType )
        {
            ThumbnailSpriteManager mgr = CommonObject.Instance._ThumbnailSpriteManager;
            _keyLock.sprite      = mgr._KeyLockSprite;
            _new.sprite          = mgr._NewSprite;
            _equippedIcon.sprite = mgr._EquippedIconSprite;

            if ( cardType == Defs.CardType.CARD ) {
                _using.sprite = mgr._UsingSprite;
            } else {
                _using.sprite = mgr._UseOtherCardSprite;
            }
        }
    }
}
