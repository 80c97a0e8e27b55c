//==============================================================================
/** Thumbnail画像のIDを管理する
 */
public enum ThumbnailId {
	/// <summary>
	/// Id keys start at 2000; sort types reuse these numbers for sorting by id.
	/// </summary>
	CardId = 2000,
	UserCardId = 2001,
	CharacterId = 2002,


	EquipmentId = 2003,
	UserEquipmentId = 2004
}
