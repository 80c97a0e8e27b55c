using System;
using System.Collections.Generic;

/// <summary>
/// One material the player holds for the exchange shop, read from the material list response.
/// </summary>
public class ExchangeMaterialInformationModel : Model
{
    /// <summary>
    /// アイテムID
    /// </summary>
    public int _id { get; private set; }
    /// <summary>
    /// 所持数
    /// </summary>
    public int _num { get; private set; }
    /// <summary>
    /// 名前
    /// </summary>
    public string _name { get; private set; }
    /// <summary>
    /// カテゴリ
    /// </summary>
    public ItemModel.Category _mainCategory { get; private set; }
    /// <summary>
    /// サブカテゴリ
    /// </summary>
    public ItemModel.SubCategory _subCategory { get; private set; }

    /// <summary>
    /// デシリアライズ
    /// </summary>
    /// <param name="jsonObj"></param>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        _id = JsonObject.GetIntegerForKey(jsonObj, "id");
        _num = JsonObject.GetIntegerForKey(jsonObj, "num");
        _name = JsonObject.GetStringForKey(jsonObj, "name");
        // Category names must match the enum names exactly. Unknown or missing names give NONE.
        string mainCategory = JsonObject.GetStringForKey(jsonObj, "main_category");
        _mainCategory = mainCategory != null && Enum.IsDefined(typeof(ItemModel.Category), mainCategory) ?
            (ItemModel.Category)Enum.Parse(typeof(ItemModel.Category), mainCategory) : ItemModel.Category.None;
        string subCategory = JsonObject.GetStringForKey(jsonObj, "sub_category");
        _subCategory = subCategory != null && Enum.IsDefined(typeof(ItemModel.SubCategory), subCategory) ?
            (ItemModel.SubCategory)Enum.Parse(typeof(ItemModel.SubCategory), subCategory) : ItemModel.SubCategory.None;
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
