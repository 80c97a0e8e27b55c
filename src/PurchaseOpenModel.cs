/*
 * Holds one shop product entry from the server and converts it both ways between a JSON-style
 * dictionary and typed properties. DeSerialize copies fifteen keys into properties with private
 * setters, and Serialize writes the same fifteen keys back, so the two methods mirror each other
 * through the DefsJsonKey.PurchaseOpenList constants. The properties can only be set through
 * DeSerialize. An instance made with the parameterless constructor therefore keeps its defaults
 * until DeSerialize gets a non-null dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 課金商品リストモデル
/// </summary>
public class PurchaseOpenModel : PurchaseModel
{
	//商品リスト
	public string _product_list { get; private set; }
	//ステータス（1：未購入、2：購入可能、3：購入済み）
	public int _status { get; private set; }
	//購入数量
	public int _quantity { get; private set; }
	//無料個数
	public int _free { get; private set; }
	//基準金額
	public int _amount { get; private set; }
	//付与する追加石
	public int _bonus { get; private set; }
	//madCVpointsID
	public int _mad_cvpoint_id { get; private set; }
	//通貨記号
	public string _currency { get; private set; }
	//商品名
	public string _product_name { get; private set; }
	//増加する数
	public int _increase { get; private set; }
	//補足説明
	public string _note { get; private set; }
	//優先順（1：高い、2低い）
	public int _increase_flg { get; private set; }
	//増やす所持アイテムの種類
	public string _item_type { get; private set; }
	//増やす所持アイテムのID
	public int _item_id { get; private set; }
	//商品説明
	public string _description { get; private set; }

	/// <summary>
	/// Every property starts at its type default, null for strings and zero for integers, and
	/// values arrive only through DeSerialize.
	/// </summary>
	public PurchaseOpenModel ()
	{
	}

	public override void DeSerialize (Dictionary<string, object> jsonObj)
	{
		// A null dictionary is skipped entirely, so the current property values stay as they were
		// rather than being reset.
		if (jsonObj != null) {
			// Property names and key constants do not always match, for example _product_list with
			// PURCHASE_PRODUCT_LIST and _description with PRODUCT_DESCRIPTION, so a rename or new
			// field must be made in both DeSerialize and Serialize.
			_product_list = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.PurchaseOpenList.PURCHASE_PRODUCT_LIST);
			_status = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.PurchaseOpenList.STATUS);
			_quantity = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.PurchaseOpenList.QUANTITY);
			_free = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.PurchaseOpenList.FREE);
			_amount = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.PurchaseOpenList.AMOUNT);
			_bonus = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.PurchaseOpenList.BONUS);
			_mad_cvpoint_id = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.PurchaseOpenList.MAD_CVPOINT_ID);
			_currency = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.PurchaseOpenList.CURRENCY);
			_product_name = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.PurchaseOpenList.PRODUCT_NAME);
			_increase = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.PurchaseOpenList.INCREASE);
			_note = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.PurchaseOpenList.NOTE);
			_increase_flg = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.PurchaseOpenList.INCREASE_FLG);
			_item_type = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.PurchaseOpenList.ITEM_TYPE);
			_item_id = JsonObject.GetIntegerForKey (jsonObj, DefsJsonKey.PurchaseOpenList.ITEM_ID);
			_description = JsonObject.GetStringForKey (jsonObj, DefsJsonKey.PurchaseOpenList.PRODUCT_DESCRIPTION);
		}
	}

	public override Dictionary<string, object> Serialize ()
	{
		// Dictionary.Add throws if the same key is added twice, so every key constant used below
		// must be distinct. Null string values are accepted, so serializing a fresh instance gives
		// null strings and zero integers.
		Dictionary<string, object> aJsonObj = new Dictionary<string, object> ();
		aJsonObj.Add (DefsJsonKey.PurchaseOpenList.PURCHASE_PRODUCT_LIST, _product_list);
		aJsonObj.Add (DefsJsonKey.PurchaseOpenList.STATUS, _status);
		aJsonObj.Add (DefsJsonKey.PurchaseOpenList.QUANTITY, _quantity);
		aJsonObj.Add (DefsJsonKey.PurchaseOpenList.FREE, _free);
		aJsonObj.Add (DefsJsonKey.PurchaseOpenList.AMOUNT, _amount);
		aJsonObj.Add (DefsJsonKey.PurchaseOpenList.BONUS, _bonus);
		aJsonObj.Add (DefsJsonKey.PurchaseOpenList.MAD_CVPOINT_ID, _mad_cvpoint_id);
		aJsonObj.Add (DefsJsonKey.PurchaseOpenList.CURRENCY, _currency);
		aJsonObj.Add (DefsJsonKey.PurchaseOpenList.PRODUCT_NAME, _product_name);
		aJsonObj.Add (DefsJsonKey.PurchaseOpenList.INCREASE, _increase);
		aJsonObj.Add (DefsJsonKey.PurchaseOpenList.NOTE, _note);
		aJsonObj.Add (DefsJsonKey.PurchaseOpenList.INCREASE_FLG, _increase_flg);
		aJsonObj.Add (DefsJsonKey.PurchaseOpenList.ITEM_TYPE, _item_type);
		aJsonObj.Add (DefsJsonKey.PurchaseOpenList.ITEM_ID, _item_id);
		aJsonObj.Add (DefsJsonKey.PurchaseOpenList.PRODUCT_DESCRIPTION, _description);
		// A new dictionary is built on each call, so a caller changing it does not touch this
		// model's properties.
		return aJsonObj;
	}
}
