/*
 * Describes one reward: its kind, id, count, element, rarity and item categories. The send type is
 * one of three one-letter codes. getCardId, getEquipmentId and getItemId return the id only when
 * the type matches and 0 otherwise. Category strings are mapped onto the ItemModel enums by member
 * name, with None as the fallback.
 */
using System.Collections.Generic;
using System;

namespace Torrenia.Fc.LoginBonus
{
	public class BonusDetail : Model
	{
		/// <summary>
		/// Compared to _sendType with string equality, so case matters.
		/// </summary>
		public static readonly string SENDTYPE_ITEM = "I";
		public static readonly string SENDTYPE_EQUIP = "E";
		public static readonly string SENDTYPE_CHARA = "C";
		
		public string _sendType
		{
			get;
			private set;
		}
   		public int _sendId
		{
			get;
			private set;
		}
   		public int _num
		{
			get;
			private set;
		}
   		public int _element
		{
			get;
			private set;
		}
   		public int _rarity
		{
			get;
			private set;
		}
   		public ItemModel.Category _mainCategory
		{
			get;
			private set;
		}
   		public ItemModel.SubCategory _subCategory
		{
			get;
			private set;
		}

		public override void DeSerialize(Dictionary<string, object> item)
		{
			if (item != null)
			{
				this._sendType = JsonObject.GetStringForKey(item , DefsJsonKey.GetLoginBonusInfo.SEND_TYPE);
				this._sendId = JsonObject.GetIntegerForKey(item , DefsJsonKey.GetLoginBonusInfo.SEND_ID);
				this._num = JsonObject.GetIntegerForKey(item , DefsJsonKey.GetLoginBonusInfo.NUM);
				this._element = JsonObject.GetIntegerForKey(item , DefsJsonKey.Card.ELEMENT);
				this._rarity = JsonObject.GetIntegerForKey(item , DefsJsonKey.Card.RARITY);
				
				var mainCategoryType = JsonObject.GetStringForKey(item , DefsJsonKey.GetLoginBonusInfo.MAIN_CATEGORY);
				var subCategoryType = JsonObject.GetStringForKey(item , DefsJsonKey.GetLoginBonusInfo.SUB_CATEGORY);
				
				// Enum.IsDefined with a string matches member names only, and matches case
				// exactly. A numeric string such as "2" is not a name, so it falls to None even if
				// some member has that value.
				if(Enum.IsDefined(typeof(ItemModel.Category) , mainCategoryType.ToString()))
				{
					// Parse succeeds here because IsDefined has already confirmed the exact name.
					this._mainCategory = (ItemModel.Category)(Enum.Parse(typeof(ItemModel.Category) , mainCategoryType));
				}
				else
				{
					this._mainCategory = ItemModel.Category.None;
				}
				
				
				if(Enum.IsDefined(typeof(ItemModel.SubCategory) , subCategoryType.ToString()))
				{
					this._subCategory = (ItemModel.SubCategory)(Enum.Parse(typeof(ItemModel.SubCategory) , subCategoryType));
				}
				else
				{
					this._subCategory = ItemModel.SubCategory.None;
				}
			}
		}
		
		public override Dictionary<string, object> Serialize()
		{
   			// Writes only send type, id and count; element, rarity and categories are left out.
   			var bonusDetail = new Dictionary<string, object>()
			{
				{DefsJsonKey.GetLoginBonusInfo.SEND_TYPE                         , this._sendType},
				{DefsJsonKey.GetLoginBonusInfo.SEND_ID                           , this._sendId},
				{DefsJsonKey.GetLoginBonusInfo.NUM                               , this._num}
			};
			return bonusDetail;
		}
		
		/// <summary>
		/// Gets the card identifier.
		/// </summary>
		/// <returns>The card identifier.</returns>
		public int getCardId()
		{
			// For example, type "C" with id 105 returns 105 here, while getItemId and
			// getEquipmentId return 0 for the same detail.
			return this._sendType == SENDTYPE_CHARA ? this._sendId : 0;
		}
		
		/// <summary>
		/// Gets the equipment identifier.
		/// </summary>
		/// <returns>The equipment identifier.</returns>
		public int getEquipmentId()
		{
			return this._sendType == SENDTYPE_EQUIP ? this._sendId : 0;
		}
		
		/// <summary>
		/// Gets the item identifier.
		/// </summary>
		/// <returns>The item identifier.</returns>
		public int getItemId()
		{
			return this._sendType == SENDTYPE_ITEM ? this._sendId : 0;
		}
	}
}
