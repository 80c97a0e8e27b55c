using System;
using System.Collections.Generic;

/// <summary>
/// One item of the exchange shop list: what it gives, its stock and time limit, and the
/// materials one exchange costs. How many can be exchanged is worked out from the materials the
/// player holds, which ExchangeInformation keeps.
/// </summary>
public class ExchangeItemModel : Model
{
    /// <summary>
    /// 交換所商品ID
    /// </summary>
    public int _id { get; private set; }
    /// <summary>
    /// 交換で得るもの（I:アイテム C:カード）
    /// </summary>
    public string _sendType { get; private set; }
    /// <summary>
    /// 交換で得るもののID
    /// </summary>
    public int _sendId { get; private set; }
    /// <summary>
    /// 1回の交換で得る数
    /// </summary>
    public int _num { get; private set; }
    public string _name { get; private set; }
    public string _explanation { get; private set; }
    public string _explanationDetail { get; private set; }
    /// <summary>
    /// おすすめ動画URL
    /// </summary>
    public string _recommendUrl { get; private set; }
    /// <summary>
    /// 交換できる残り回数（負の値は制限なし）
    /// </summary>
    public int _limitCount { get; private set; }
    public List<ExchangeItemMaterialModel> _materialModelList { get; private set; }
    public List<string> _actionClickNameList { get; private set; }
    public List<string> _actionLongPressNameList { get; private set; }

    /// <summary>
    /// 交換期限（無い時はMinValue）
    /// </summary>
    private DateTime _limitTime;

    public string _limitCountToString
    {
        get { return _limitCount.ToString(); }
    }

    /// <summary>
    /// Time left until the exchange ends, as d.hh:mm:ss, or empty when it has no end.
    /// </summary>
    public string _LimitTime
    {
        get
        {
            if (_limitTime == DateTime.MinValue)
            {
                return string.Empty;
            }
            TimeSpan time = _limitTime - DateTime.Now;
            if (time < TimeSpan.Zero)
            {
                time = TimeSpan.Zero;
            }
            return string.Format("{0}", new TimeSpan(time.Days, time.Hours, time.Minutes, time.Seconds));
        }
    }

    /// <summary>
    /// デシリアライズ
    /// </summary>
    /// <param name="jsonObj"></param>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        _id = JsonObject.GetIntegerForKey(jsonObj, "id");
        _sendType = JsonObject.GetStringForKey(jsonObj, "send_type");
        _sendId = JsonObject.GetIntegerForKey(jsonObj, "send_id");
        _num = JsonObject.GetIntegerForKey(jsonObj, "send_num");
        _name = JsonObject.GetStringForKey(jsonObj, "name");
        _explanation = JsonObject.GetStringForKey(jsonObj, "explanation");
        _explanationDetail = JsonObject.GetStringForKey(jsonObj, "explanation_detail");
        _recommendUrl = JsonObject.GetStringForKey(jsonObj, "recommend_url");
        _limitCount = JsonObject.GetIntegerForKey(jsonObj, "limit_count");
        DateTime limitTime;
        _limitTime = DateTime.TryParse(JsonObject.GetStringForKey(jsonObj, "end_time"), out limitTime) ? limitTime : DateTime.MinValue;

        _materialModelList = new List<ExchangeItemMaterialModel>();
        foreach (Dictionary<string, object> tmpDic in JsonObject.GetListJsonDicForKey(jsonObj, "material_list"))
        {
            ExchangeItemMaterialModel model = new ExchangeItemMaterialModel();
            model.DeSerialize(tmpDic);
            _materialModelList.Add(model);
        }

        // The action names are put into the object by the shop, not sent by the server.
        _actionClickNameList = jsonObj.ContainsKey("click_action") ? jsonObj["click_action"] as List<string> : null;
        _actionLongPressNameList = jsonObj.ContainsKey("long_press_action") ? jsonObj["long_press_action"] as List<string> : null;
    }

    /// <summary>
    /// シリアライズ
    /// </summary>
    /// <returns></returns>
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }

    /// <summary>
    /// 在庫があるか（売り切れでないか）
    /// </summary>
    public bool getExistStock()
    {
        return _limitCount != 0;
    }

    /// <summary>
    /// 最大で交換できる数
    /// The fewest exchanges any one material allows, and no more than the stock left.
    /// </summary>
    public int getMaxExchangeCount()
    {
        int max = int.MaxValue;
        foreach (ExchangeItemMaterialModel model in _materialModelList)
        {
            max = Math.Min(max, ExchangeInformation.getMaxExchangeCount(model._id, model._price));
        }
        if (_limitCount >= 0)
        {
            max = Math.Min(max, _limitCount);
        }
        return max == int.MaxValue ? 0 : max;
    }

    /// <summary>
    /// 1つでも交換できるか
    /// </summary>
    public bool isExchangeable()
    {
        return getMaxExchangeCount() > 0;
    }

    /// <summary>
    /// 素材と交換で得るアイテムのIDをリストに足して返す
    /// </summary>
    public List<int> getItemIdList(List<int> itemIdList)
    {
        foreach (ExchangeItemMaterialModel model in _materialModelList)
        {
            if (!itemIdList.Contains(model._id))
            {
                itemIdList.Add(model._id);
            }
        }
        if (_sendType == "I" && !itemIdList.Contains(_sendId))
        {
            itemIdList.Add(_sendId);
        }
        return itemIdList;
    }

    /// <summary>
    /// 交換で得るカードのIDをリストに足して返す
    /// </summary>
    public List<int> getCardIdList(List<int> cardIdList)
    {
        if (_sendType == "C" && !cardIdList.Contains(_sendId))
        {
            cardIdList.Add(_sendId);
        }
        return cardIdList;
    }
}
