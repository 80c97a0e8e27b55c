/*
 * Holds everything the battle result status panel shows, filled by DeSerialize from two JSON
 * objects. The result object supplies the present list and the raid contributor and participant
 * entries. The info object supplies boss name, experience, circle points and level-up data. Gold
 * and friend points in the present list are summed into totals instead of being listed as items.
 * The view type is fixed at construction.
 */
using System.Collections.Generic;

public class StatusResultModel 
{
    public StatusResultModel(BattleResultWindow.ResultViewType type) {
        this._viewType = type;
    }
    
    /// <summary>
    /// Set only by the constructor.
    /// </summary>
    public BattleResultWindow.ResultViewType _viewType { get; private set; }

    //敵の名前
    public string _rivalName { get; private set; }

    //ユーザーレベル
    public int _userLevel { get; private set; }

    //取得exp
    public int _getExp { get; private set; }

    //取得サークルポイント
    public int _getCirclePoint { get; private set; }

    //レベルアップ数
    public int _upLevel { get; private set; }

    //開始時のexpパーセント
    public int _StartExpPercent { get; private set; }

    //終了時のexpパーセント
    public int _EndExpPercent { get; private set; }

    //次のレベルまでの残りexp
    public int _expShort { get; private set; }

    //報酬獲得ゴールド
    public int _getGold { get; private set; }

    //報酬獲得フレンドポイント
    public int _getFriendPoint { get; private set; }

    //報酬獲得アイテムリスト
    public List<CreateResultGetItemModel> _itemList { get; private set; }

    //最も貢献したプレイヤー
    public CreateResultPlayerDataModel _mvpPlayer { get; private set; }

    //敵を倒したプレイヤー
    public CreateResultPlayerDataModel _crushingPlayer { get; private set; }

    //敵を最初に発見したプレイヤー
    public CreateResultPlayerDataModel _discoveryPlayer { get; private set; }

    //参加プレイヤー
    public List<CreateResultPlayerDataModel> _participantList { get; private set; }
    
    public void DeSerialize(Dictionary<string, object> jsonObj, Dictionary<string, object> infoJsonObj) {
        // The user level comes from the cached user info, not from the result JSON, so it reflects
        // whatever the cache holds when this runs.
        UserInfoModel userInfo = UserInfoCache.getCacheUserInfoModel();

        var presentList = JsonObject.GetListJsonDicForKey(jsonObj, "present_list");
        var mvpJsonObj = JsonObject.GetJsonDicForKey(jsonObj, "raid_battle_mvp_info");
        var crushingJsonObj = JsonObject.GetJsonDicForKey(jsonObj, "raid_battle_knock_info");
        var discoveryJsonObj = JsonObject.GetJsonDicForKey(jsonObj, "raid_battle_discovery_info");
        var participantListJsonObj = JsonObject.GetListJsonDicForKey(jsonObj, "raid_battle_join_list");
        
        // StatusResult treats exp_per_st and exp_per_ed as percentages of one level and steps the
        // bar between them.
        this._rivalName = JsonObject.GetStringForKey(infoJsonObj, "boss_name");
        this._getExp = JsonObject.GetIntegerForKey(infoJsonObj, "get_exp");
        this._getCirclePoint = JsonObject.GetIntegerForKey(infoJsonObj, "guild_point");
        this._userLevel = userInfo._level;
        // StatusResult uses the level-up count both for the "( +n )" suffix and for how many times
        // the bar fills to 100.
        this._upLevel = JsonObject.GetIntegerForKey(infoJsonObj, "levelup");
        this._expShort = JsonObject.GetIntegerForKey(infoJsonObj, "exp_short");
        this._StartExpPercent = JsonObject.GetIntegerForKey(infoJsonObj, "exp_per_st");
        this._EndExpPercent = JsonObject.GetIntegerForKey(infoJsonObj, "exp_per_ed");

        //報酬アイテム獲得データ作成
        this._itemList = new List<CreateResultGetItemModel>();
        int getGold = 0;
        int getFriendPoint = 0;
        // For example, gold entries of 100 and 50 plus one friendship point entry of 20 give
        // _getGold 150 and _getFriendPoint 20, and none of the three appear in _itemList.
        foreach (Dictionary<string, object> jsonDic in presentList) {
            string sendType = JsonObject.GetStringForKey(jsonDic, "send_type");
            // Only entries with send type "I" are checked for the two ids. Every other entry,
            // including "I" entries with other ids, becomes an item model.
            if (sendType == "I") {
                int sendId = JsonObject.GetIntegerForKey(jsonDic, "send_id");
                //ID:3 フレンドポイントと ID:4 ゴールドはボックスに入れずに表示するので。
                if (sendId == DefsSendItemId.FRIENDSHIP_POINT || sendId == DefsSendItemId.GOLD) {
                    if (sendId == DefsSendItemId.GOLD) {
                        getGold += JsonObject.GetIntegerForKey(jsonDic, "send_num");
                    }
                    if (sendId == DefsSendItemId.FRIENDSHIP_POINT) {
                        getFriendPoint += JsonObject.GetIntegerForKey(jsonDic, "send_num");
                    }
                    continue;
                }
            }
            CreateResultGetItemModel model = new CreateResultGetItemModel();
            model.DeSerialize(jsonDic);
            this._itemList.Add(model);
        }
        // The totals are assigned after the loop, so an empty present list leaves both at 0.
        this._getGold = getGold;
        this._getFriendPoint = getFriendPoint;
        
        // The three contributor models are built for every view type, though StatusResult shows
        // them only for raids.
        this._mvpPlayer = new CreateResultPlayerDataModel();
        this._mvpPlayer.DeSerialize(mvpJsonObj);
        this._crushingPlayer = new CreateResultPlayerDataModel();
        this._crushingPlayer.DeSerialize(crushingJsonObj);
        this._discoveryPlayer = new CreateResultPlayerDataModel();
        this._discoveryPlayer.DeSerialize(discoveryJsonObj);
        
        //参加プレイヤーリスト作成
        this._participantList = new List<CreateResultPlayerDataModel>();
        // Participants keep the order of raid_battle_join_list, which ParticipantResult relies on
        // when refreshing buttons.
        foreach (Dictionary<string, object> jsonDic in participantListJsonObj) {
            CreateResultPlayerDataModel model = new CreateResultPlayerDataModel();
            model.DeSerialize(jsonDic);
            this._participantList.Add(model);
        }
    }
}
