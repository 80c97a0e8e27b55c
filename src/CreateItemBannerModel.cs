/*
 * Banner data for one item. The thumbnail and both execution button models are injected through
 * the constructor, and DeSerialize fills only the name, item text and count name. Serialize
 * returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateItemBannerModel : Model
{
	// プロパティ
	public string _name { get; private set; }
	public string _itemText { get; private set; }
	public string _countName { get; private set; }
	public CreateItemThumbnailModel _createItemThumbnailModel{ get; private set; }
	public ItemExecutionButtonModel _itemExecutionButtonModelSingle { get; private set; }
	public ItemExecutionButtonModel _itemExecutionButtonModelMulti { get; private set; }

	/// <summary>
	/// Both button models and the thumbnail model are required by CreateItemBanner.create, which
	/// reads them without null checks.
	/// </summary>
	public CreateItemBannerModel(
		CreateItemThumbnailModel thumbnailModel,
		ItemExecutionButtonModel exeButtonModelSingle,
		ItemExecutionButtonModel exeButtonModelMulti
	)
	{
		_createItemThumbnailModel = thumbnailModel;
		_itemExecutionButtonModelSingle = exeButtonModelSingle;
		_itemExecutionButtonModelMulti = exeButtonModelMulti;
	}


	// モデルをセットアップする
	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		// When jsonObj or the thumbnail model is null, the three text fields keep their previous
		// values, null on a new instance.
		if(jsonObj != null && _createItemThumbnailModel != null)
		{
			_name = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.BannerItem.NAME);
			_itemText = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.BannerItem.ITEM_TEXT);
			_countName = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.BannerItem.COUNT_NAME);

		}

	}

	// JSONオブジェクトを作成して返す
	public override Dictionary<string, object> Serialize()
	{
		// Serialize returns null, not a dictionary.
		return null;
	}
}
