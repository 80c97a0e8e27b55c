/*
 * Reads the purchase-open list reply: the product-list object is copied entry by entry into
 * _purchaseOpenList, and the description is taken as a string. Serialize returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class PurchaseOpenListModel : PurchaseModel
{
    public Dictionary<string,object> _purchaseOpenList { get; private set; }
    public string _description { get; private set; }

    public PurchaseOpenListModel()
    {

    }

    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        // With null input, both properties keep their previous values.
        if (jsonObj != null)
        {
            var purchaseOpenLists = new Dictionary<string, object>();
            var purchaseOpenList = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.PurchaseOpenList.PURCHASE_PRODUCT_LIST);
            foreach (var open in purchaseOpenList)
            {
                Lg.d(open.Key + " / " + open.Value);
                // Each value is stored cast to a dictionary, so a value of any other type is
                // stored as null.
                purchaseOpenLists.Add(open.Key,open.Value as Dictionary<string,object>);
            }

            _purchaseOpenList = purchaseOpenLists;

            _description = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.PurchaseOpenList.DESCRIPTION);

            Lg.d("-------------" + _purchaseOpenList.Count);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
