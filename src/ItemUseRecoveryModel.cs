using System.Collections.Generic;

/// <summary>
/// Texts and item id shown by the item use confirmation dialog (ItemUseRecorvery).
/// </summary>
public class ItemUseRecoveryModel : Model
{
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        _thumbnail = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.ItemDiaUseRecover.RECOVER_ITEM_ID);
        _declaration = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.ItemDiaUseRecover.RECOVER_DECLARATION);
        _confirm = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.ItemDiaUseRecover.RECOVER_CONFIRM);
        _useitem = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.ItemDiaUseRecover.RECOVER_USEITEM);
        _currentitem = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.ItemDiaUseRecover.RECOVER_CURRENTITEM);
        _afteritem = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.ItemDiaUseRecover.RECOVER_AFTERITEM);
        _itemname = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.ItemDiaUseRecover.RECOVER_ITEMNAME);
        _currentpoint = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.ItemDiaUseRecover.RECOVER_CURRENTPOINT);
        _afterpoint = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.ItemDiaUseRecover.RECOVER_AFTERPOINT);
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }

    public int _thumbnail { get; private set; }
    public string _declaration { get; private set; }
    public string _confirm { get; private set; }
    public string _useitem { get; private set; }
    public string _currentitem { get; private set; }
    public string _afteritem { get; private set; }
    public string _itemname { get; private set; }
    public string _currentpoint { get; private set; }
    public string _afterpoint { get; private set; }
}
