/*
 * Reads one reward entry from a JSON dictionary into a send type, id, count and two item
 * categories; only DeSerialize writes these values.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.Events;

public class CreateResultGetItemModel {
    /// <summary>
    /// 必要なモデル
    /// </summary>
    public SendType _type { get;private set;}
    public int _id {get; private set;}
    public int _num {get; private set;}
	public ItemModel.Category _mainCategory {get;private set;}
	public ItemModel.SubCategory _subCategory {get;private set;}

    public enum SendType
    {
        ITEM = 1,
        CARD = 2,
    }

    public void DeSerialize(Dictionary<string, object> jsonObj)
    {
        //type
        var type = JsonObject.GetStringForKey(jsonObj, "send_type");
        // Only "I" and "C" are mapped. Any other code, or a missing one, leaves _type at its
        // previous value, which is 0 on a new instance and matches no named member.
        if (type != null)
        {
            switch (type)
            {
                case "I":
                    _type = SendType.ITEM;
                    break;
                case "C":
                    _type = SendType.CARD;
                    break;
            }
        }
        // The id and count are read whatever the type.
        _id = JsonObject.GetIntegerForKey(jsonObj, "send_id");
        _num = JsonObject.GetIntegerForKey(jsonObj, "send_num");

		var mainCategory = JsonObject.GetStringForKey (jsonObj, "main_category");
		// Category names must match the enum names exactly. Unknown names fall back to None.
		_mainCategory = System.Enum.IsDefined (typeof(ItemModel.Category), mainCategory) ? 
			(ItemModel.Category)Enum.Parse (typeof(ItemModel.Category), mainCategory) : ItemModel.Category.None;

		// Uses the same exact-name lookup as the main category, falling back to SubCategory.None.
		var subCategory = JsonObject.GetStringForKey (jsonObj, "sub_category");
		_subCategory = System.Enum.IsDefined (typeof(ItemModel.SubCategory), subCategory) ? 
			(ItemModel.SubCategory)Enum.Parse (typeof(ItemModel.SubCategory), subCategory) : ItemModel.SubCategory.None;
    }
}
