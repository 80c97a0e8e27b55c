namespace Torrenia.Fc.Thumbnail {
	/// <summary>
	/// ThumbnailのModel種別
	/// </summary>
	public enum ThumbnailType {
		/// <summary>
		/// Implicit values 0-3; Card and Item match Torrenia.Fc.ThumbnailType.
		/// </summary>
		Card,
		Item,
		Equipment,
		CardEvo,
	}
}
