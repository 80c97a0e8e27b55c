/*
 * Describes one reward for reaching a point threshold in an accumulated points event. It stores
 * the threshold, the reward's id, count, level and name, and whether the reward has been received.
 * The reward type code is kept both as a raw string and as a parsed SendType.
 * CreateEventRewardNode displays the model, and getItemId derives an item id from the parsed type.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Modelレイヤ ロジックが住むところ　JSONの構造の直下にあるparamに近づける。
/// V層から入ってきたオブジェクトの各変数がGet/Setできる。
/// 各V層の要素が必要とするプロパティを持ち、計算、正規化をして、提供する。
/// </summary>
public class CreateEventRewardModel : Model
{
    public enum SendType
    {
        NONE = -1,
        ITEM = 1,// 任意のコイン等
        CARD =2,//ユーザカード
        EQUIPMENT,//ユーザ装備
    }

    //必要経験値(Int)
    public int _experiencePoint { get; private set; }
    public int _rewardId { get; private set; }
    public int _rewardNum { get; private set; }
    public int _rewardLevel { get; private set; }
    public bool _receivedFlg { get; private set; }
    /// <summary>
    /// _rewardType keeps the raw type code string, while _sendType holds its parsed form.
    /// </summary>
    public string _rewardType { get; private set; }
    public string _rewardName { get; private set; }
    #region 報酬獲得送信SendType依存
    public SendType _sendType { get; private set; }
    #endregion

    /// <summary>
    /// デシリアライズ処理
    /// F層から受けたjsonObjを各々の変数へ格納する。
    /// </summary>
    /// <returns></returns>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {

        _rewardType = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_TYPE);
        _rewardName = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_NAME);
        #region 報酬獲得送信SendType依存
        var value = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_TYPE);

        switch (value)
        {
            case "I":
                _sendType = SendType.ITEM;
                break;
            case "C":
                _sendType = SendType.CARD;
                break;
            case "E":
                _sendType = SendType.EQUIPMENT;
                break;
            default:
                _sendType = SendType.NONE;
                break;
        }
        #endregion
        _rewardId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_ID);
        _rewardNum = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_NUM);
        _rewardLevel = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RewardModel.REWARD_LEVEL);
        _experiencePoint = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.ExperienceRewardModel.EXPERIENCE_POINT);
        // Only a value of exactly 1 counts as received; 0, 2 or a missing key give false.
        _receivedFlg = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.ExperienceRewardModel.RECEIVED_FLG) == 1 ? true : false;
    }

    /// <summary>
    /// シリアライズ処理
    /// プロパティをF層へ受け渡すためのjsonObjへ変換して返す。
    /// </summary>
     public override Dictionary<string, object> Serialize()
     {
         return null;
     }

    /// <summary>
    /// Item and equipment rewards return their reward id; card and unknown rewards return 0.
    /// </summary>
    public int getItemId()
    {
        
        if (_sendType == SendType.ITEM)
        {
            return _rewardId;
        }
        if (_sendType == SendType.EQUIPMENT)
        {
            return _rewardId;
        }
        return 0;
    }

}
