/*
 * Holds one owned item as the item-list API returns it. The category comes from a name string
 * passed to the constructor, and the other fields come from JSON. Serialize writes the same keys
 * back, with the subcategory as its enum name and without the category.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemUserListDetailModel : ItemModel
{
	public int _itemId { private set; get; }
	public string _name { private set; get; }
	public int _num { private set; get; }
	public ItemModel.Category _category { private set; get; }
	public ItemModel.SubCategory _subCategory { private set; get; }
	public int _useMax { private set; get; }
	public string _countName { private set; get; 		}
	public string _itemText { private set; get; 		}

	public ItemUserListDetailModel(string category)
	{
		// Only an exact, case-sensitive enum name parses. For example, "FRIEND" gives
		// Category.FRIEND, while "friend" or an unknown key gives Category.None.
		_category = Enum.IsDefined(typeof(ItemModel.Category), category) ? (Category)Enum.Parse(typeof(Category),	category) : ItemModel.Category.None;
	}

	public override void DeSerialize (Dictionary<string, object> jsonObj)
	{
		// With a null object every field keeps its default: 0, null or SubCategory.Null.
		if(jsonObj != null)
		{
			_itemId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.ItemUserList.ITEM_ID);
 			_name = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.ItemUserList.NAME);
            var subCategory = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.ItemUserList.SUB_CATEGORY);
			// Same rule as the category: an exact enum name parses, and anything else becomes
			// SubCategory.None, which ItemList treats as matching no specific filter.
			_subCategory = Enum.IsDefined(typeof(ItemModel.SubCategory), subCategory) ? (SubCategory) Enum.Parse(typeof(SubCategory), subCategory) : ItemModel.SubCategory.None;
			_num = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.ItemUserList.NUM);
			_useMax = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.ItemUserList.USE_MAX);
			_countName = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.ItemUserList.COUNT_NAME);
			_itemText = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.ItemUserList.ITEM_TEXT);
		}
	}

	public override Dictionary<string, object> Serialize ()
	{
		var json = new Dictionary<string, object>();
		json.Add(DefsJsonKey.ItemUserList.ITEM_ID, _itemId);
		json.Add(DefsJsonKey.ItemUserList.NAME, _name);
		json.Add(DefsJsonKey.ItemUserList.SUB_CATEGORY, _subCategory.ToString());
		json.Add(DefsJsonKey.ItemUserList.NUM, _num);
		json.Add(DefsJsonKey.ItemUserList.USE_MAX, _useMax);
		json.Add(DefsJsonKey.ItemUserList.COUNT_NAME, _countName);
		json.Add(DefsJsonKey.ItemUserList.ITEM_TEXT, _itemText);
		return json;
	}
}
