/*
 * Adapts the base thumbnail view to equipment. initialize records the card the gear would go on
 * and takes the key-lock, new and selection sprites from the shared sprite manager. setActions
 * hooks the equipment thumbnail and frame handlers, and clear empties the extra images before the
 * base clear runs. isAvailable decides from the item's limit lists whether that recorded card may
 * equip this item.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Thumbnail
{
    public class EquipmentThumbnailView : ThumbnailBaseView
    {
        [SerializeField] private Image  _limitBreak       = null;
        [SerializeField] private Text   _statusText       = null;
        [SerializeField] private Image  _keyLock          = null;
        [SerializeField] private Image  _select           = null;
        [SerializeField] private Image  _using            = null;
        [SerializeField] private Image  _new              = null;
        [SerializeField] private GameObject _noAvailable  = null;

        /// <summary>
        /// Set by initialize. isAvailable compares this card with _baseInfo, so initialize must run
        /// first.
        /// </summary>
        private ThumbnailBaseInfo _equippedUserCardInfo = null;

        public void initialize(ThumbnailBaseInfo cardInfo)
        {
            _equippedUserCardInfo = cardInfo;

            ThumbnailSpriteManager manager = CommonObject.Instance._ThumbnailSpriteManager;

            _keyLock.sprite = manager._KeyLockSprite;
            _new.sprite = manager._NewSprite;
            _select.sprite = manager._EquipmentSelectSprite;
        }

        protected override void setActions()
        {
            // Both subscriptions end with this object through AddTo(this).
            OnSetThumbnailImage(ThumbnailType.Equipment).Subscribe(x => setEquipThumbnailDefault(x)).AddTo(this);
            OnSetFrameImage(ThumbnailType.Equipment).Subscribe(x => setEquipmentFrameDefault(x)).AddTo(this);
        }

        public override void clear()
        {
            _keyLock.sprite = null;
            _new.sprite = null;
            _using.sprite = null;
            _limitBreak.sprite = null;
            _select.sprite = null;
            // This class's own sprites are cleared first, then the base view's.
            base.clear();
        }

        /// <summary>
        /// Returns false when the card's rarity, rounded up to a multiple of 10, is below the
        /// item's. Otherwise the card, character and element limit lists are checked in turn: a
        /// matching id returns true at once, and a 0 entry marks that list as open to all. Each
        /// non-null list first resets the fallback to false. So when nothing matches, the last
        /// non-null list decides the result, and with no lists at all the item is allowed.
        /// </summary>
        private bool isAvailable()
        {
            // ステータス（レアリティ）を比較
            int rarity = _equippedUserCardInfo._Card.getStatus(Card.CardInfo.CardStatus.Rarity);
            // Example of the rounding below: a card rarity of 25 becomes CeilToInt(2.5) × 10 = 30.
            // It then passes an item rarity of 30 but fails 31, and a rarity of 30 stays 30.
            int equipmentRarity = _baseInfo._Card.getStatus(Card.CardInfo.CardStatus.Rarity);

            // 選手変換
            rarity = Mathf.CeilToInt(rarity / 10f) * 10;

            // 装備に必要なレアリティを持っていない場合
            if (rarity < equipmentRarity)
            {
                return false;
            }
            // Starts true so that an item with no limit lists accepts any card that passes the
            // rarity check.
            bool isAllLimit = true;
            // ステータス（カード）を比較
            var cardList = _baseInfo._Card.getLimitList(Card.CardInfo.EquipmentLimitType.Card);
            if (cardList != null)
            {
                // A list that exists but holds neither a 0 nor a match leaves the result false
                // unless a later list sets it back.
                isAllLimit = false;
                foreach (int id in cardList)
                {
                    // A 0 ends the scan of this list, so ids after it are never checked. For
                    // example, [5, 0, 7] matches card 5 but not card 7.
                    if (id == 0)
                    {
                        isAllLimit = true;
                        break;
                    }

                    if (_equippedUserCardInfo._Card.getId(Card.CardInfo.CardStatusId.CardId) == id)
                    {
                        return true;
                    }
                }
            }

            // ステータス（キャラ）を比較
            var charaList = _baseInfo._Card.getLimitList(Card.CardInfo.EquipmentLimitType.Character);
            if (charaList != null)
            {
                // This undoes a true left by a 0 in the card list. For example, card list [0] with
                // character list [3] gives false for a card whose character is 4.
                isAllLimit = false;
                foreach (int id in charaList)
                {
                    if (id == 0)
                    {
                        isAllLimit = true;
                        break;
                    }

                    if (_equippedUserCardInfo._Card.getId(Card.CardInfo.CardStatusId.CharacterId) == id)
                    {
                        return true;
                    }
                }
            }


            // ステータス（属性）を比較
            var elemList = _baseInfo._Card.getLimitList(Card.CardInfo.EquipmentLimitType.Element);
            if (elemList != null)
            {
                isAllLimit = false;
                foreach (int id in elemList)
                {
                    if (id == 0)
                    {
                        isAllLimit = true;
                        break;
                    }

                    if (_equippedUserCardInfo._Card.getStatus(Card.CardInfo.CardStatus.Element) == id)
                    {
                        return true;
                    }
                }
            }

            return isAllLimit;
        }
    }
}
