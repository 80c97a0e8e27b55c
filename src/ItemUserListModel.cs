/*
 * Splits the item-list response, a dictionary keyed by category name, into four lists of owned
 * items: recovery, evolution, dear and limit break. getItemIdList merges their ids without
 * duplicates so icons can be loaded in one request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemUserListModel : ItemModel
{
	public List<ItemUserListDetailModel> _recovList { private set; get; }
	public List<ItemUserListDetailModel> _evoList { private set; get; }
	public List<ItemUserListDetailModel> _dearList { private set; get; }
	public List<ItemUserListDetailModel> _limitBreakList { private set; get; }
	public bool _hasAPItem { private set; get; }
	public bool _hasBPItem { private set; get; }

	public override void DeSerialize (Dictionary<string, object> jsonObj)
	{
		if(jsonObj != null)
		{
			// The two flags come from separate keys of the response, not from the parsed lists.
			_hasAPItem = JsonObject.GetBooleanForKey(jsonObj, DefsJsonKey.ItemUserList.RECOVERY_AP_ITEM_FLG);
			_hasBPItem = JsonObject.GetBooleanForKey(jsonObj, DefsJsonKey.ItemUserList.RECOVERY_BP_ITEM_FLG);

			Dictionary<string, object> itemDictionary = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.ItemUserList.ITEM_LIST_KEY);

			// The lists are created fresh on each call with a non-null object, so deserializing
			// again replaces earlier contents instead of appending.
			_recovList = new List<ItemUserListDetailModel>();
			_evoList = new List<ItemUserListDetailModel>();
			_dearList = new List<ItemUserListDetailModel>();
			_limitBreakList = new List<ItemUserListDetailModel>();

            foreach(var item in itemDictionary)
            {
                string category = item.Key;
				// Each value is taken as a list of JSON objects, and each element becomes one
				// detail model.
				foreach(Dictionary<string, object> detailItem in item.Value as List<object>)
				{
					// Entries under keys other than the four handled names are built but added to
					// no list, so they are dropped.
					ItemUserListDetailModel model = new ItemUserListDetailModel(category);
					model.DeSerialize(detailItem);
					if(item.Key == Category.RECOV.ToString())
					{
						_recovList.Add(model);
					}
					else if(item.Key == Category.EVO.ToString())
					{
						_evoList.Add(model);
					}
					else if(item.Key == Category.FRIEND.ToString())
					{
						_dearList.Add(model);
					}
					else if(item.Key == Category.LIMITBREAK.ToString())
					{
						_limitBreakList.Add(model);
					}
				}
            }
		}
	}

	public List<int> getItemIdList()
	{
		// Ids are gathered in list order, and the first occurrence wins. For example, recov [5,6]
		// and dear [101,5] give [5,6,101].
		var itemIdList = new List<int>();
		foreach(var itemDetailModel in _recovList)
		{
			if(!itemIdList.Contains(itemDetailModel._itemId))	itemIdList.Add(itemDetailModel._itemId);
		}
		foreach(var itemDetailModel in _evoList) 
		{
			if(!itemIdList.Contains(itemDetailModel._itemId))	itemIdList.Add(itemDetailModel._itemId);
		}
		foreach(var itemDetailModel in _dearList)
		{
			if(!itemIdList.Contains(itemDetailModel._itemId))	itemIdList.Add(itemDetailModel._itemId);
		}
		foreach(var itemDetailModel in _limitBreakList)
		{
			if(!itemIdList.Contains(itemDetailModel._itemId))	itemIdList.Add(itemDetailModel._itemId);
		}

		return itemIdList;
	}

	public override Dictionary<string, object> Serialize ()
	{
		// Returns null; this model is only read from the server and never written back.
		return null;
	}
}
