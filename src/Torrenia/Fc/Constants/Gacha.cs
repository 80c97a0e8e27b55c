using System.Collections.Generic;

namespace Torrenia.Fc.Constants
{
	/// <summary>
	/// ガチャの定数
	/// </summary>
	public static class Gacha
	{
		/// <summary>
		/// ガチャカテゴリ. The server sends the member name as text.
		/// </summary>
		public enum Category
		{
			None,
			POINT,
			WALLET,
			TICKET,
		}

		/// <summary>
		/// ガチャカラー. The server sends the number; COLOR_DEFAULT is the blue look.
		/// </summary>
		public enum ColorId
		{
			None = 0,
			COLOR_DEFAULT = 1,
			Pink = 2,
			Orange = 3,
		}

		/// <summary>
		/// ボタンステータス
		/// </summary>
		public enum GachaButtonStatus
		{
			SelectGachaCnt = 0,
			/// <summary> 引換完了 </summary>
			Finish = 1,
		}

		/// <summary>
		/// ガチャのボタンの表示位置, numbered as GachaModel numbers it.
		/// </summary>
		public enum ExecutionButtonPosition
		{
			UpperLeft = 1,
			UpperRight = 2,
			LowerLeft = 3,
			LowerRight = 4,
		}

		/// <summary>
		/// カテゴリごとの使用アイテム名
		/// </summary>
		public static readonly Dictionary<Category, string> useItemNameCategoryKey = new Dictionary<Category, string>()
		{
			{ Category.POINT, DefsStr.ConceptName.GACHA_POINT },
			{ Category.WALLET, DefsStr.ConceptName.WALLER_ITEM },
			{ Category.TICKET, DefsStr.ConceptName.GACHA_TICKET },
		};

		/// <summary>
		/// カテゴリごとの使用アイテムID; None is the fallback for other categories.
		/// </summary>
		public static readonly Dictionary<Category, ItemModel.ItemId> categoryItemIds = new Dictionary<Category, ItemModel.ItemId>()
		{
			{ Category.None, ItemModel.ItemId.None },
			{ Category.POINT, ItemModel.ItemId.GachaPt },
			{ Category.WALLET, ItemModel.ItemId.WalletFree },
			{ Category.TICKET, ItemModel.ItemId.Ticket },
		};
	}
}
