/*
 * Describes one reward, either an item or a card. send_type decides how send_id is read: with "C"
 * it is a card id, and with any other value it is an item id. getCardId and getItemId therefore
 * return 0 for the other kind. Serialize repackages the fields for the login bonus popup.
 */
using Extensions;
using System;
using System.Collections.Generic;
using UnityEngine;
public class RewardModel {
	/// <summary>
	/// 配布タイプ：アイテム
	/// </summary>
	public static readonly string SENDTYPE_ITEM = "I";

	/// <summary>
	/// 配布タイプ：カード
	/// </summary>
	public static readonly string SENDTYPE_CHARA = "C";

	/// <summary>
	/// 配布タイプ
	/// </summary>
	public string send_type{ get;private set; }
	/// <summary>
	/// 配布タイプ：カード
	/// </summary>
	public bool _IsSendTypeCard{ 
		get{ 
			return string.Equals (send_type , SENDTYPE_CHARA); 
		} 
	}
	/// <summary>
	/// パネルID
	/// </summary>
	public int panel_id{ get; private set; }
	/// <summary>
	/// 配布ID
	/// </summary>
	public int send_id{ get; private set; }
	/// <summary>
	/// 配布数
	/// </summary>
	public int num{ get; private set; }
	/// <summary>
	/// 取得済みフラグ
	/// </summary>
	public bool is_get{ get; private set; }

	/// <summary>
	/// タイトル
	/// </summary>
	public string title{ get; private set; }
	/// <summary>
	/// 本文
	/// </summary>
	public string message{ get; private set; }


	public string main_category{ get; private set; }
	public string sub_category{ get; private set; }


	public ItemModel.Category _mainCategory{
		get{
			// A category string that does not exactly name an enum member falls back to None.
			return Enum.IsDefined (typeof(ItemModel.Category),main_category) ? (ItemModel.Category)Enum.Parse(typeof(ItemModel.Category),main_category) : ItemModel.Category.None;
		}
	}
	public ItemModel.SubCategory _subCategory{
		get{
			// Unknown sub category names fall back to SubCategory.None in the same way.
			return Enum.IsDefined (typeof(ItemModel.SubCategory), sub_category) ? (ItemModel.SubCategory)Enum.Parse(typeof(ItemModel.SubCategory) , sub_category) : ItemModel.SubCategory.None;
		}
	}
	public Dictionary<string, object> Serialize(){
		// panel_id, is_get and the categories are not written to the dictionary.
		return new Dictionary<string, object> {
			{ DefsJsonKey.GetLoginBonusInfo.TITLE, title },
			{ DefsJsonKey.GetLoginBonusInfo.MESSAGE, message },
			{ DefsJsonKey.GetLoginBonusInfo.SEND_TYPE, send_type },
			{ DefsJsonKey.GetLoginBonusInfo.SEND_ID, send_id },
			{ DefsJsonKey.GetLoginBonusInfo.NUM, num},
		};
	}
	public int getCardId(){
		return _IsSendTypeCard ? send_id : 0;
	}
	public int getItemId(){
		return _IsSendTypeCard ? 0 : send_id;
	}
}
