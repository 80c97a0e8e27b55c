/*
 * Parses the team part of a battle result: five card entries stored as numbered flat keys, and the
 * supporter, read from the same object.
 */
using System.Collections.Generic;

public class TeamResultModel 
{
    public TeamResultModel()
    {
    }
    
    //報酬獲得カードリスト
    public List<CardResultModel> _cardModelList { get; private set; }

    //サポーター
    public SupporterModel _supporterModel { get; private set; }
    
    public void DeSerialize(Dictionary<string, object> jsonObj) {
        //獲得カード情報
        this._cardModelList = new List<CardResultModel>();
        // The list always gets five entries, one per slot from 1 to 5, whatever the JSON holds.
        for (int i = 1; i <= 5; i++) {
            Dictionary<string, object> dic = new Dictionary<string,object>();
            // Each slot's suffixed keys, such as "card_id3" and "limit_break_cnt3", are repacked
            // under unsuffixed keys so CardResultModel.DeSerialize can read one card at a time.
            dic.Add(DefsJsonKey.Thumbnail.CARD_ID, JsonObject.GetIntegerForKey(jsonObj, "card_id" + i));
            dic.Add(DefsJsonKey.Thumbnail.LIMIT_BREAK_COUNT, JsonObject.GetIntegerForKey(jsonObj, "limit_break_cnt" + i));
            dic.Add("st_friendship_pt", JsonObject.GetIntegerForKey(jsonObj, "st_friendship_pt" + i));
            dic.Add("ed_friendship_pt", JsonObject.GetIntegerForKey(jsonObj, "ed_friendship_pt" + i));
            
            CardResultModel cardModelTmp = new CardResultModel();
            cardModelTmp.DeSerialize(dic);
            this._cardModelList.Add(cardModelTmp);
        }

        //サポーターの情報作成
        this._supporterModel = new SupporterModel();
        // SupporterModel reads its own keys from the same top-level object.
        this._supporterModel.DeSerialize(jsonObj);
    }
}
