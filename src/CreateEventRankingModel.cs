/*
 * Holds one ranker's entry in an event ranking: rank, member id, nickname, level, points and
 * leader card id, all read flat from the top level of the JSON. CreateEventRankingNode formats
 * these values for display.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Modelレイヤ ロジックが住むところ　JSONの構造の直下にあるparamに近づける。
/// V層から入ってきたオブジェクトの各変数がGet/Setできる。
/// 各V層の要素が必要とするプロパティを持ち、計算、正規化をして、提供する。
/// </summary>
public class CreateEventRankingModel : Model
{
    //ランカー情報
    public int _mid { get; private set; }
    public int _ranking { get; private set; }
    public string _nickName { get; private set; }
    public int _level { get; private set; }
    public int _point { get; private set; }

    public int _leaderCardId { get; private set; }

    /// <summary>
    /// デシリアライズ処理
    /// F層から受けたjsonObjを各々の変数へ格納する。
    /// </summary>
    /// <returns></returns>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        _ranking = JsonObject.GetIntegerForKey(jsonObj, "ranking");
        _mid = JsonObject.GetIntegerForKey(jsonObj, "mid");
        _nickName = JsonObject.GetStringForKey(jsonObj, "nickname");
        _level = JsonObject.GetIntegerForKey(jsonObj, "level");
        _point = JsonObject.GetIntegerForKey(jsonObj, "point");

        // Only the leader card's id is kept; the node builds its card thumbnail from this id.
        _leaderCardId = JsonObject.GetIntegerForKey(jsonObj, "leader_card_id");
    }

    /// <summary>
    /// シリアライズ処理
    /// プロパティをF層へ受け渡すためのjsonObjへ変換して返す。
    /// </summary>
     public override Dictionary<string, object> Serialize()
     {
         // Returns null; this model is only ever filled from JSON, never written back.
         return null;
     }


}
