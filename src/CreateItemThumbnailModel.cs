/*
 * Holds an item id, owned count, required count and description, plus values derived from them.
 * _isComparison is true when the required count is above zero, and _isNotEnough when it exceeds
 * the owned count: owned 3 with 5 required gives both true. The string properties pad the counts
 * for display. createJsonObjData writes keys in the form DeSerialize reads, so Serialize followed
 * by DeSerialize keeps the id and counts, but the item text is not kept.
 */
using System.Collections.Generic;

public class CreateItemThumbnailModel : Model
{
    // プロパティ
    public int _itemId { get; private set; }
    public int _maxNum {get; private set; }
    public int _playerNum { get; private set; }
    /// <summary>
    /// A required count of 0, the default in createJsonObjData, turns the comparison display off.
    /// </summary>
    public bool       _isComparison     { get { return (0 < _maxNum) ? true : false; } }
	public bool 	  _isNotEnough		{ get { return (_maxNum > _playerNum) ? true : false ; } }
    public string     _imageName        { get { return ItemModel.getItemIconName(_itemId); } }
    public string     _strMaxNum        { get { return(_maxNum.ToString().PadLeft(2)); } }
    /// <summary>
    /// The owned count is padded to width 4 and wrapped in a rich-text color tag.
    /// </summary>
    public string     _strPlayerNum     { get { return(("<color='#F63699'>" + _playerNum.ToString().PadLeft(4) + "</color>")); } }
    public string _itemText { get; private set; }		// 説明

    // モデルをセットアップする
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // プロパティ設定
        _itemId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.ThumbnailItem.ITEM_ID);
        _playerNum = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.ThumbnailItem.PLAYER_NUM);
        _maxNum = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.ThumbnailItem.MAX_NUM);
        _itemText = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.ThumbnailItem.ITEM_TEXT);
    }

    // JSONオブジェクトを作成して返す
    public override Dictionary<string, object> Serialize()
    {
        // The item text is not included, so a round trip through DeSerialize leaves _itemText
        // null.
        return createJsonObjData(_itemId, _playerNum, _maxNum);
    }

    // サムネイルJSONオブジェクトを作成して返す
    public Dictionary<string, object> createJsonObjData(int itemId = 0, int playerNum = 0, int maxNum = 0)
    {
        Dictionary<string,object> jsonObj = new Dictionary<string, object>();

        jsonObj.Add(DefsJsonKey.ThumbnailItem.ITEM_ID, itemId);
        jsonObj.Add(DefsJsonKey.ThumbnailItem.PLAYER_NUM, playerNum);
        jsonObj.Add(DefsJsonKey.ThumbnailItem.MAX_NUM, maxNum);

        return jsonObj;
    }

    /// <summary>
    /// The required count is fixed at 0, so a thumbnail built from this data never shows the
    /// comparison; the item text is added as an extra key.
    /// </summary>
    public Dictionary<string, object> createJsonObjData( ItemUserListDetailModel model ) {
		var jsonObjData = createJsonObjData (model._itemId, model._num, 0);
        jsonObjData.Add (DefsJsonKey.ThumbnailItem.ITEM_TEXT, model._itemText);
        return jsonObjData;
    }
}
