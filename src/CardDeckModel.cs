using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// カードデッキモデル親。
/// </summary>
public class CardDeckModel : Model
{
    /// <summary>
    /// 個々のカードのuser_card_id、カード画像用
    /// </summary>
    public int _card_id { get; private set; }
    /// <summary>
    /// 個々のカードのcard_id、タイプ背景画像用
    /// </summary>
    public int _cardMasterId { get; private set; }
    /// <summary>
    /// 守備力
    /// </summary>
    public int _speed { get; private set; }
    /// <summary>
    /// 攻撃力
    /// </summary>
    public int _attack { get; private set; }
    /// <summary>
    /// 各カードのコスト
    /// </summary>
    public int _cost { get; private set; }

    public override void DeSerialize(Dictionary<string, object> item)
    {
    }

    public override Dictionary<string, object> Serialize()
    {
        // Nothing is serialized; card data goes in only through SetData.
        return null;
    }

    /// <summary>
    /// 各カードのステータスをセットする
    /// </summary>
    /// <param name="cardMasterId">カードのcard_id</param>
    /// <param name="card_id">カードのuser_card_id</param>
    /// <param name="speed">守備力</param>
    /// <param name="attack">攻撃力</param>
    /// <param name="cost">コスト</param>
    public void SetData(int cardMasterId,int card_id,int speed,int attack,int cost)
    {
        // card_id holds the user card id and cardMasterId holds the master id; the parameter order
        // is master id first.
        this._card_id = card_id;
        this._cardMasterId = cardMasterId;
        this._speed = speed;
        this._attack = attack;
        this._cost = cost;
    }


}
