using System.Collections.Generic;

/// <summary>
/// One material cost line of an exchange item, read from the list response.
/// </summary>
public class ExchangeItemMaterialModel : Model
{
    /// <summary>
    /// 交換所商品交換素材ID
    /// </summary>
    public int _id { get; private set; }
    /// <summary>
    /// 価格
    /// </summary>
    public int _price { get; private set; }

    /// <summary>
    /// デシリアライズ
    /// </summary>
    /// <param name="jsonObj"></param>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // Both values come straight from the response with no range check; a price of 0 would
        // later divide by zero in the max-count calculation.
        _id = JsonObject.GetIntegerForKey(jsonObj, "id");
        _price = JsonObject.GetIntegerForKey(jsonObj, "price");
    }

    /// <summary>
    /// シリアライズ
    /// </summary>
    /// <returns></returns>
    public override Dictionary<string, object> Serialize()
    {
        // Serialize always returns null; callers get no dictionary from it.
        return null;
    }
}
