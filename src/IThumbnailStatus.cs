//==============================================================================
/** Viewを表示する為に必要なステータスを管理するインターフェイス
 */
internal interface IThumbnailStatus {
	/// <summary>
	/// Each getter is keyed by its own enum; stats and ids come back as int, and flags as bool.
	/// </summary>
	int getThumbnailStatus( ThumbnailStatus type );
	int getThumbnailId( ThumbnailId type );
	bool getThumbnailFlg( ThumbnailFlg type );
}
