namespace Torrenia.Fc {
	public enum ThumbnailType
	{
		/// <summary>
		/// Only two kinds; Torrenia.Fc.Thumbnail.ThumbnailType also has Equipment.
		/// </summary>
		Card = 0,
		Item = 1
	}
}
