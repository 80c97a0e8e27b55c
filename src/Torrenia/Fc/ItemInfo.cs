namespace Torrenia.Fc
{
	/// <summary>
	/// アイテム情報
	/// </summary>
	public class ItemInfo
	{
		/// <summary>
		/// アイテム種別
		/// </summary>
		private ItemType type = ItemType.None;
		/// <summary>
		/// アイテムID
		/// </summary>
		private int itemId;
		
		/// <summary>
		/// アイテム情報を生成します
		/// </summary>
		/// <param name="type">アイテム種別文字列</param>
		/// <param name="itemId">アイテムID</param>
		public ItemInfo(string type, int itemId)
		{
			//--------------------------------------------------------------------
			// アイテム種別文字列をenumに変換し格納
			switch(type)
			{
			// Only the exact codes "I", "C" and "E" are recognised, and matching is
			// case-sensitive. Any other code, and also null, becomes ItemType.None.
			case "I":
				this.type = ItemType.Item;
				break;
			case "C":
				this.type = ItemType.Card;
				break;
			case "E":
				this.type = ItemType.Equipment;
				break;
			default:
				this.type = ItemType.None;
				break;
			}
			//--------------------------------------------------------------------
			// アイテムIDを格納
			this.itemId = itemId;
		}
		
		/// <summary>
		/// アイテム情報を生成します
		/// </summary>
		/// <param name="type">アイテム種別enum</param>
		/// <param name="itemId">アイテムID</param>
		public ItemInfo(ItemType type, int itemId)
		{
			// No check is made here, so any enum value, None included, is stored as it is.
			this.type = type;
			this.itemId = itemId;
		}
		
		/// <summary>
		/// アイテム種別
		/// </summary>
		public ItemType Type
		{
			get	{ return type; }
		}
		
		/// <summary>
		/// アイテムID
		/// </summary>
		public int ItemId
		{
			get { return itemId; }
		}
	}
}
