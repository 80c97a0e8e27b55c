/*
 * Holds one battle's result counts and the supporter's profile, filled from a JSON dictionary by
 * DeSerialize. It also reshapes the supporter's leader card into the nested dictionary form that
 * the thumbnail code reads. Every property has a private setter, so only DeSerialize changes
 * values; before it runs they keep their defaults of zero, null or false. The thumbnail getter
 * reads the card fields that DeSerialize sets, so it shows a real card only after that call.
 */
using System.Collections.Generic;

public class BattleResultModel
{
    public int _battleResult { get; private set; }
    public int _winCount { get; private set; }
    public int _loseCount { get;private set; }
    public int _addWinCount { get;private set; }
    public int _addLoseCount { get;private set; }

    public int _supporterMid { get;private set; }
    public string _supporterName { get;private set; }
    public int _supporterLevel { get;private set; }
    public string _suporterProfileText { get;private set; }
    public int _supporterUserCardId { get; private set; }
    public int _supporterCardId { get; private set; }
    public int _supporterCardLevel { get; private set; }
    public int _supporterCardLimitBreakCount { get; private set; }
    public bool _isFriend { get; private set; }

    /// <summary>
    /// Returns a new dictionary on every access with one entry: the user card list key, mapped to
    /// an inner dictionary of card id, user card id, level and limit break count. Callers can
    /// change the result without affecting the model.
    /// </summary>
    public Dictionary<string,object> _GetThumbnailJsonDate
    {
        get
        {
            Dictionary<string, object> thumbnailJsonData = new Dictionary<string, object>();

            thumbnailJsonData.Add(
                DefsJsonKey.Thumbnail.USER_CARD_LIST,
                new Dictionary<string, object>() {
                    { DefsJsonKey.Thumbnail.CARD_ID, _supporterCardId },
                    { DefsJsonKey.Thumbnail.USER_CARD_ID, _supporterUserCardId },
                    { DefsJsonKey.Thumbnail.LEVEL, this._supporterCardLevel },
                    {
                        DefsJsonKey.Thumbnail.LIMIT_BREAK_COUNT,
                        this._supporterCardLimitBreakCount
                    }
                });
            return thumbnailJsonData;
        }
    }

    public void DeSerialize(Dictionary<string,object>jsonObj)
    {
        // Each value comes from the JsonObject helpers using keys from DefsJsonKey.BattleResult.
        // What a missing key yields is up to those helpers.
        _battleResult = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.BattleResult.BATTLE_RESULT);
        _winCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.BattleResult.WIN_COUNT);
        _loseCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.BattleResult.LOSE_COUNT);
        _addWinCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.BattleResult.ADD_WIN_COUNT);
        _addLoseCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.BattleResult.ADD_LOSE_COUNT);

        _supporterMid = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.BattleResult.Supporter.SUPPORTER_MID);
        _supporterName = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.BattleResult.Supporter.SUPPORTER_NAME);
        _supporterLevel = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.BattleResult.Supporter.SUPPORTER_LEVEL);
        _suporterProfileText = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.BattleResult.Supporter.SUPPORTER_PRPFILE);
        // The leader card is a nested dictionary under the supporter keys. It is read with the
        // DefsJsonKey.UserCard keys, not the Thumbnail keys that the getter above writes.
        Dictionary<string, object> leadercard = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.BattleResult.Supporter.LEADER_CARD);
        // Without a leader card the four card fields keep their current values, which are zero on
        // a new model, and the thumbnail getter then reports those values.
        if (leadercard != null)
        {
            _supporterCardId = JsonObject.GetIntegerForKey(leadercard, DefsJsonKey.UserCard.CARD_ID);
            _supporterUserCardId = JsonObject.GetIntegerForKey(leadercard, DefsJsonKey.UserCard.USER_CARD_ID);
            _supporterCardLimitBreakCount = JsonObject.GetIntegerForKey(leadercard, DefsJsonKey.UserCard.LIMIT_BREAK_CNT);
            _supporterCardLevel = JsonObject.GetIntegerForKey(leadercard, DefsJsonKey.UserCard.LEVEL);
        }
        _isFriend = JsonObject.GetBooleanForKey(jsonObj, DefsJsonKey.BattleResult.Supporter.FRIEND_FLG);
    }
}
