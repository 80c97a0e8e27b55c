/*
 * Turns one player entry from the battle-result JSON into the FriendConfirmationModel fields that
 * the result rows and the friend-request popup read. These include leader card details and leader
 * equipment details, with the equipment's rarity and asset URL looked up in cached master data.
 * Every entry gets the same fixed confirmation message.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateResultPlayerDataModel : FriendConfirmationModel 
{
    public CreateResultPlayerDataModel() 
    {
    }
    
    /// <summary>
    /// A missing leader_card section leaves the card fields as they were, and a missing equipment
    /// section only partly resets the equipment fields.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> jsonObj) {
        //プレイヤー情報
        this._mid = JsonObject.GetIntegerForKey(jsonObj, "mid");
        this._name = JsonObject.GetStringForKey(jsonObj, "nickname");
        this._rank = JsonObject.GetIntegerForKey(jsonObj, "rank_id");
        this._level = JsonObject.GetIntegerForKey(jsonObj, "level");
        this._friendFlg = JsonObject.GetIntegerForKey(jsonObj, "friend_flg");
        this._myFlg = JsonObject.GetBooleanForKey(jsonObj, "my_flg");
        this._ProfileText = JsonObject.GetStringForKey(jsonObj, "profile_text");
        
        //フレンド申請確認テキスト
        this.ConfirmationText = "サポートしてくれた人にフレンド申請を送りますか？";

        //リーダーカード情報
        Dictionary<string, object> leaderCardObj = JsonObject.GetJsonDicForKey(jsonObj, "leader_card");
        // Without a leader_card object the card fields are not touched.
        if (leaderCardObj != null) {
            this._cardId = JsonObject.GetIntegerForKey(leaderCardObj, DefsJsonKey.UserCard.CARD_ID);
            this._userCardId = JsonObject.GetIntegerForKey(leaderCardObj, DefsJsonKey.UserCard.USER_CARD_ID);
            this._cardLevel = JsonObject.GetIntegerForKey(leaderCardObj, DefsJsonKey.UserCard.LEVEL);
            this._limitBreakCount = JsonObject.GetIntegerForKey(leaderCardObj, DefsJsonKey.UserCard.LIMIT_BREAK_CNT);
        }

        //リーダー装備情報
        Dictionary<string, object> equipmentInListObj = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.Equipment.EQUIP_IN_LIST);
        if (equipmentInListObj != null) {
            this._equipmentId = JsonObject.GetIntegerForKey(equipmentInListObj, DefsJsonKey.Equipment.EQUIPMENT_ID);
            this._equipLimitBreakCount = JsonObject.GetIntegerForKey(equipmentInListObj, DefsJsonKey.EquippedCardStatus.EQUIP_LIMIT_BREAK_COUNT);
            
            // Rarity and asset URL come from the cached equipment master rather than from the
            // battle JSON. If no master row exists for the id, both keep their previous values.
            Dictionary<string, object> equipmentMasterRow = CacheMasterDataManager.getEquipmentMasterByPrimaryKey(this._equipmentId);
            if ( equipmentMasterRow != null ) {
                this._equipmentRarity = JsonObject.GetIntegerForKey(equipmentMasterRow, DefsJsonKey.EquippedCardStatus.EQUIP_RARITY);
                this._equipmentAssetUrl = JsonObject.GetStringForKey(equipmentMasterRow, "asset_url");
            }
        } else {
            // Only the id and limit-break count are reset to 0 here; rarity and asset URL keep
            // their values.
            this._equipmentId = 0;
            this._equipLimitBreakCount = 0;
        }
    }
}
