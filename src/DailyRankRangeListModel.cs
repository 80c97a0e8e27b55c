/*
 * Holds one daily ranking range read from JSON: a display name plus the request values used to
 * fetch that range's ranking.
 */
using System.Collections.Generic;

public class DailyRankRangeListModel : Model
{
    #region param

    /// <summary>
    /// 表示名
    /// </summary>
    public string _name { get; private set; }

    /// <summary>
    /// ランキング_デイリーランキングID
    /// </summary>
    public int daily_rank_id { get; private set; }

    /// <summary>
    /// ID
    /// </summary>
    public int _id { get; private set; }

    /// <summary>
    /// 跳び始め位置
    /// </summary>
    public int _ofs { get; private set; }

    /// <summary>
    /// 取得数
    /// </summary>
    public int _limit { get; private set; }

    #endregion

    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // name comes from the top level and the four numbers from the nested param_list object;
        // without param_list the numbers keep their prior values, 0 on a new object.
        var paramDic = JsonObject.GetJsonDicForKey(jsonObj, "param_list");
        _name = JsonObject.GetStringForKey(jsonObj, "name");

        if (paramDic != null)
        {
            daily_rank_id = JsonObject.GetIntegerForKey(paramDic, "daily_rank_id");
            _id = JsonObject.GetIntegerForKey(paramDic, "id");
            _ofs = JsonObject.GetIntegerForKey(paramDic, "ofs");
            _limit = JsonObject.GetIntegerForKey(paramDic, "lim");
        }
    }


    /// <summary>
    /// api通信用パラメータセット
    /// </summary>
    /// <returns>通信用パラメータ</returns>
    public Dictionary<string, object> getParam()
    {
        // Writes the same keys DeSerialize reads, so a parsed entry yields the request values it
        // came with, e.g. _limit goes back out under lim.
        var param = new Dictionary<string, object>();

        param.Add("daily_rank_id", daily_rank_id);
        param.Add("id", _id);
        param.Add("ofs", _ofs);
        param.Add("lim", _limit);

        return param;
    }

    /// <summary>
    /// シリアライズ
    /// </summary>
    /// <returns></returns>
    public override Dictionary<string, object> Serialize()
    {
        return null;
    }

}
