//==============================================================================
/** Thumbnail画像の表示状態を管理する
 */
public enum ThumbnailFlg {
	/// <summary>
	/// Flag keys start at 1000, apart from id keys at 2000 and status keys below 100.
	/// </summary>
	UseFlg = 1000,
	NewFlg = 1001,
	LockFlg = 1002,
	GetFlg = 1003,
	IsSecret = 1004,
	EquippedFlg =1005,

	EquipUseFlg = 1006,
	EquipNewFlg = 1007,
	EquipLockFlg = 1008
}
