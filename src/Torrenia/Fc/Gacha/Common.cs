/*
 * Turns a gacha's category into the item name, label texts and owned count shown for the cost of a
 * draw. Each method either switches on GachaConstants.Category or looks it up in a GachaConstants
 * dictionary. When the input is null or the category is not handled, it falls back to an empty
 * string, zero or the None entry.
 */
using System.Collections.Generic;
using GachaConstants = Torrenia.Fc.Constants.Gacha;

namespace Torrenia.Fc.Gacha
{
	public class Common
	{
		/// <summary>
		/// カテゴリから使用アイテム名を取得
		/// </summary>
		public string getUseItemName( GachaConstants.Category category = GachaConstants.Category.None )
		{
			Dictionary<GachaConstants.Category, string> itemNames = GachaConstants.useItemNameCategoryKey;

			// A category missing from useItemNameCategoryKey returns an empty string.
			if( itemNames.ContainsKey( category ) )
			{
				return itemNames[ category ];
			}

			return string.Empty;
		}

		public string getTextUseItemNum1( GachaInfoModel infoModel = null, GachaDetailListCategoryUserPointModel userPointModel = null )
		{
			string text = string.Empty;

			if( infoModel == null || userPointModel == null )
			{
				return text;
			}

			// Only POINT, WALLET and TICKET set text here; any other category returns an empty
			// string.
			switch( infoModel._gachaCategory )
			{
				case GachaConstants.Category.POINT:
					text = "フレンドpt";
					break;

				case GachaConstants.Category.WALLET:
					text = userPointModel._calc._walletPay.ToString() + "個";
					break;

				case GachaConstants.Category.TICKET:
					text = "ガチャチケット";
					break;
			}

			return text;
		}

		public string getTextUseItemNum2( GachaInfoModel infoModel = null, GachaDetailListCategoryUserPointModel userPointModel = null )
		{
			string text = string.Empty;

			if( infoModel == null || userPointModel == null )
			{
				return text;
			}

			switch( infoModel._gachaCategory )
			{
				case GachaConstants.Category.POINT:
					text = userPointModel._view._point;
					break;

				case GachaConstants.Category.WALLET:
					text = userPointModel._calc._walletFree.ToString() + "個";
					break;

				case GachaConstants.Category.TICKET:
					text = infoModel._ticketNum + "枚";
					break;
			}

			return text;
		}

		/// <summary>
		/// ユーザーの所持数を取得
		/// </summary>
		public int getUseNumByUserData( GachaInfoModel infoModel = null, GachaDetailListCategoryUserPointModel userPointModel = null, bool isWallet = false )
		{
			int num = 0;

			if( infoModel == null || userPointModel == null )
			{
				return num;
			}

			switch( infoModel._gachaCategory )
			{
				case GachaConstants.Category.POINT:
					num = userPointModel._calc._pointPoint;
					break;

				case GachaConstants.Category.WALLET:
					// With isWallet set, only the paid wallet count is returned; otherwise free
					// and paid are added. For example, 30 free and 20 paid give 50, or 20 with
					// isWallet.
					if( isWallet )
					{
						num = userPointModel._calc._walletPay;
					}
					else
					{
						num = userPointModel._calc._walletFree + userPointModel._calc._walletPay;
					}
					break;

				case GachaConstants.Category.TICKET:
					num = infoModel._ticketNum;
					break;
			}

			return num;
		}

		public static ItemModel.ItemId getItemIdFromCategory( GachaConstants.Category category )
		{
			Dictionary<GachaConstants.Category, ItemModel.ItemId> itemIds = GachaConstants.categoryItemIds;

			if( itemIds.ContainsKey( category ) )
			{
				return itemIds[ category ];
			}

			// Unknown categories get the None item id; if None itself is missing, the indexer
			// throws KeyNotFoundException.
			return itemIds[ GachaConstants.Category.None ];
		}
	}
}
