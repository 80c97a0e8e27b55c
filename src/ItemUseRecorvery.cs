/*
 * Fills an item-use dialog from an ItemUseRecoveryModel: it builds a thumbnail from the model's
 * item id and copies the model's prepared strings into eight Text fields.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// アイテムを使用するときのダイアログ
/// </summary>
public class ItemUseRecorvery : NodeObject
{

    /// <summary>
    /// These references are assigned in the Unity inspector. Any left unassigned throws when create
    /// writes to it.
    /// </summary>
    [SerializeField()]
    CreateItemThumbnail _thumbnail;

    [SerializeField()]
    Text _declaration;

    [SerializeField()]
    Text _confirm;

    [SerializeField()]
    Text _useitem;

    [SerializeField()]
    Text _currentitem;

    [SerializeField()]
    Text _afteritem;

    [SerializeField()]
    Text _itemname;

    [SerializeField()]
    Text _currentpoint;

    [SerializeField()]
    Text _afterpoint;

    /// <summary>
    /// 生成
    /// </summary>
    /// <param name="data"></param>
    /// <param name="callBackList"></param>
    public override void create(object data, List<UnityAction<object>> callBackList)
    {
        // The as cast yields null for any other data type. Reading p._thumbnail on the next lines
        // would then throw a NullReferenceException.
        ItemUseRecoveryModel p = data as ItemUseRecoveryModel;
        //アイテム画像
        CreateItemThumbnailModel itemThumbnailModel = new CreateItemThumbnailModel();
        // A one-entry dictionary lets the thumbnail model be filled through its normal DeSerialize
        // path, using the item id key.
        Dictionary<string, object> jsonObj = new Dictionary<string, object>()
        {
            { DefsJsonKey.ThumbnailItem.ITEM_ID, p._thumbnail },
        };
        itemThumbnailModel.DeSerialize(jsonObj);
        // No callbacks are passed to the thumbnail.
        _thumbnail.create(itemThumbnailModel,null);

        //テキストとか
        _declaration.text = p._declaration;
        _confirm.text = p._confirm;
        _useitem.text = p._useitem;
        _currentitem.text = p._currentitem;
        _afteritem.text = p._afteritem;
        _itemname.text = p._itemname;
        _currentpoint.text = p._currentpoint;
        _afterpoint.text = p._afterpoint;
    }
    /// <summary>
    /// データなし
    /// </summary>
    public override void createNone()
    {
    }
}
