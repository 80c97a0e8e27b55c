/*
 * Converts the supporter section of a battle result into FriendConfirmationModel fields. It reads
 * supporter-prefixed keys for identity and friend state, plus leader card details and leader
 * equipment, whose rarity and asset URL come from cached equipment master data. Every supporter
 * gets the same fixed confirmation message as CreateResultPlayerDataModel.
 */
using System.Collections.Generic;

public class SupporterModel : FriendConfirmationModel 
{
    public SupporterModel()
    {
    }

    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        //プレイヤー情報
        this._mid = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.BattleResult.Supporter.SUPPORTER_MID);
        this._name = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.BattleResult.Supporter.SUPPORTER_NAME);
        this._rank = JsonObject.GetIntegerForKey(jsonObj, "supporter_rank_id");
        this._level = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.BattleResult.Supporter.SUPPORTER_LEVEL);
        this._ProfileText = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.BattleResult.Supporter.SUPPORTER_PRPFILE);

        //フレンド申請確認テキスト
        this.ConfirmationText = "サポートしてくれた人にフレンド申請を送りますか？";

        //リーダー装備情報
        Dictionary<string, object> leaderEquipmentObj = JsonObject.GetJsonDicForKey(JsonObject.GetJsonDicForKey(jsonObj, "supporter_leader_card"), "equipment");
        // The equipment object sits inside supporter_leader_card, so it is fetched in two steps.
        if (leaderEquipmentObj != null) {
            this._equipmentId = JsonObject.GetIntegerForKey(leaderEquipmentObj, "equipment_id");
            // The master row for the equipment id supplies rarity and the asset URL, while the
            // limit-break count comes from the battle JSON.
            Dictionary<string, object> equipmentMasterRow = CacheMasterDataManager.getEquipmentMasterByPrimaryKey(this._equipmentId);
            this._equipmentRarity = JsonObject.GetIntegerForKey(equipmentMasterRow, "rarity");
            this._equipmentAssetUrl = JsonObject.GetStringForKey(equipmentMasterRow, "equipment_asset_url");
            this._equipLimitBreakCount = JsonObject.GetIntegerForKey(leaderEquipmentObj, "limit_break_cnt");
        } else {
            // Every equipment field is reset on this path, leaving an empty asset URL and zero
            // values.
            this._equipmentId = 0;
            this._equipmentRarity = 0;
            this._equipmentAssetUrl = string.Empty;
            this._equipLimitBreakCount = 0;
        }

        //リーダーカード情報
        Dictionary<string, object> leaderCardObj = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.BattleResult.Supporter.LEADER_CARD);
        // With no leader card object the card fields are left unchanged.
        if (leaderCardObj != null) {
            this._cardId = JsonObject.GetIntegerForKey(leaderCardObj, DefsJsonKey.UserCard.CARD_ID);
            this._userCardId = JsonObject.GetIntegerForKey(leaderCardObj, DefsJsonKey.UserCard.USER_CARD_ID);
            this._limitBreakCount = JsonObject.GetIntegerForKey(leaderCardObj, DefsJsonKey.UserCard.LIMIT_BREAK_CNT);
            this._cardLevel = JsonObject.GetIntegerForKey(leaderCardObj, DefsJsonKey.UserCard.LEVEL);
        }

        //フレンドフラグ
        this._friendFlg = JsonObject.GetIntegerForKey(jsonObj,DefsJsonKey.BattleResult.Supporter.FRIEND_FLG);
    }
}
