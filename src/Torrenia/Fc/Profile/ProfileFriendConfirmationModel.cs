/*
 * Fills the friend confirmation fields from one profile response. User details come from UserInfo,
 * the leader card from LeaderCardInfo and the equipment from Equipment, and the confirmation
 * question is fixed.
 */
using System.Collections.Generic;
using UniRx;

namespace Torrenia.Fc.Profile
{

    public class ProfileFriendConfirmationModel : FriendConfirmationModel
    {
        public ProfileFriendConfirmationModel(int mid, ProfileModel.ProfileInfoResponse.LeaderCardInfo card, ProfileModel.ProfileInfoResponse.UserInfo info, ProfileModel.ProfileInfoResponse.Equipment equip)
        {
            _mid = mid;
            _level = info.level;
            _name = info.nickname;
            _rank = info.rank_id;
            _friendFlg = info.friend_flg;
            // The viewer is never marked as owner here, since ProfileModel builds this model only
            // when mid is not 0.
            _myFlg = false;
            _ProfileText = info.profile_text;
            ConfirmationText = "メンバーにフレンド申請を送りますか？";
            _cardId = card.card_id;
            _userCardId = card.user_card_id;
            _cardLevel = card.card_level;
            _limitBreakCount = card.limit_break_cnt;

            // A null equip leaves id 0 and an empty url. ProfileFriendPopupView skips the
            // equipment thumbnail when the id is 0.
            if (equip == null)
            {
                _equipmentId = 0;
                _equipmentRarity = 0;
                _equipmentAssetUrl = string.Empty;
                _equipLimitBreakCount = 0;
            }
            else
            {
                _equipmentId = equip.equipment_id;
                _equipmentRarity = equip.rarity;
                _equipmentAssetUrl = equip.equipment_asset_url;
                _equipLimitBreakCount = equip.limit_break_cnt;
            }            
        }

        /// <summary>
        /// Does nothing, since every value is set by the constructor.
        /// </summary>
        public override void DeSerialize(Dictionary<string, object> json)
        {
        }
    }
    
}
