/*
 * Shows the friend request confirmation for any FriendConfirmationModel. init copies the name,
 * level, profile text, question and rank into the popup. It then builds thumbnail info for the
 * leader card and, when present, the equipment, and passes it to the two Thumbnail components.
 */
using Torrenia.Fc.Test.Thumbnail;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Profile
{

    public class ProfileFriendPopupView : MonoBehaviour
    {
        [SerializeField]
        private Text nameText;

        [SerializeField]
        private Text levelText;

        [SerializeField]
        private Text profileText;

        [SerializeField]
        private Text confirmationText;

        [SerializeField]
        private UserRankView userRankView;

        [SerializeField]
        private Torrenia.Fc.Test.Thumbnail.Thumbnail card;

        [SerializeField]
        private Torrenia.Fc.Test.Thumbnail.Thumbnail equipment;

        public int Mid { get; private set; }

        public void init<T>(T model) where T : FriendConfirmationModel
        {
            // Mid keeps the target user's id so readers of this view can get it after init.
            Mid = model._mid;

            nameText.text = model._name;
            levelText.text = "Lv." + model._level;
            profileText.text = model._ProfileText;
            confirmationText.text = model.ConfirmationText;
            userRankView.setSprite(model._rank);

            var cardInfo = new ThumbnailBaseInfo();
            // The thumbnail info is built from a small dictionary holding only the id and the
            // limit break count, the same keys used for the equipment below.
            cardInfo.setUserCardInformation(new Dictionary<string, object>() {
                { "card_id", model._cardId },
                { "limit_break_cnt", model._limitBreakCount } });
            card.UpdateContents(cardInfo);
            card.OtherExpansionController.UpdateContentsCard(cardInfo._Card);


            // An equipment id of 0 means no equipment, so the equipment thumbnail is left as it
            // was.
            if (model._equipmentId != 0)
            {
                var equipInfo = new ThumbnailBaseInfo();
                equipInfo.setUserEquipmentInfomation(new Dictionary<string, object>() {
                { "equipment_id", model._equipmentId },
                { "limit_break_cnt", model._equipLimitBreakCount } });
                equipment.UpdateContents(equipInfo);
                equipment.OtherExpansionController.UpdateContentsEquipment(equipInfo._Equipment);
            }
            
        }
    }
}
