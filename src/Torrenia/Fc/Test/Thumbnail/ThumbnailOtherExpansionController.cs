/*
 * The marks drawn over a card or equipment thumbnail: limit-break count, level, lock and in-use
 * icons (the status), the selection mark, the shadow of an unselectable one and the bonus mark.
 */
using Extensions;
using Torrenia.Fc.Equipment;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Test.Thumbnail
{
    using Image = UnityEngine.UI.Image;

    public class ThumbnailOtherExpansionController : MonoBehaviour
    {
        [SerializeField]
        private Image limitBreakImage;
        /// <summary>
        /// One sprite per limit-break count, from 0.
        /// </summary>
        [SerializeField]
        private Sprite[] limitBreakSprites;
        [SerializeField]
        private GameObject statusRoot;
        [SerializeField]
        private Text levelText;
        [SerializeField]
        private GameObject lockIcon;
        [SerializeField]
        private GameObject useIcon;
        [SerializeField]
        private GameObject selectionIcon;
        [SerializeField]
        private GameObject shadow;
        [SerializeField]
        private GameObject bonusIcon;
        [SerializeField]
        private GameObject newIcon;

        /// <summary>
        /// A card with no user card row (a master-only card) shows no limit break and no status.
        /// </summary>
        public void UpdateContentsCard(Card.CardData card)
        {
            if (card._UserCard == null)
            {
                SetLimitBreak(-1);
                HideStatus();
                HideSelection();
                return;
            }
            SetLimitBreak(card._UserCard._LimitBreakCount);
            SetStatus(card._UserCard._Level, card._CardVariableData._keyLockFlg, card._CardVariableData._isUseFlg, card._CardVariableData._selectFlg);
        }

        public void UpdateContentsEquipment(EquipmentData equipment)
        {
            SetLimitBreak(equipment._UserEquipment._LimitBreakCount);
            SetStatus(equipment._UserEquipment._Level, equipment._EquipmentVariableData._keyLockFlg, equipment._EquipmentVariableData._nowUseFlg, equipment._EquipmentVariableData._selectFlg);
        }

        public void UpdateContensBonus(bool isBonus)
        {
            UnityUtility.SetActive(bonusIcon, isBonus);
        }

        public void ChangeShadow(bool isShadow)
        {
            UnityUtility.SetActive(shadow, isShadow);
        }

        public void ChangeNew(bool isNew)
        {
            UnityUtility.SetActive(newIcon, isNew);
        }

        public void HideSelection()
        {
            UnityUtility.SetActive(selectionIcon, false);
        }

        public void HideStatus()
        {
            UnityUtility.SetActive(statusRoot, false);
        }

        public void HideOtherthanLimitBreak()
        {
            HideStatus();
            HideSelection();
            ChangeShadow(false);
            UpdateContensBonus(false);
        }

        /// <summary>
        /// A count without a sprite hides the badge.
        /// </summary>
        private void SetLimitBreak(int count)
        {
            bool hasSprite = count >= 0 && count < limitBreakSprites.Length;
            if (hasSprite)
            {
                limitBreakImage.sprite = limitBreakSprites[count];
            }
            UnityUtility.SetActive(limitBreakImage, hasSprite);
        }

        private void SetStatus(int level, bool isLock, bool isUse, bool isSelect)
        {
            UnityUtility.SetActive(statusRoot, true);
            levelText.text = "Lv." + level.ToString();
            UnityUtility.SetActive(lockIcon, isLock);
            UnityUtility.SetActive(useIcon, isUse);
            UnityUtility.SetActive(selectionIcon, isSelect);
        }
    }
}
