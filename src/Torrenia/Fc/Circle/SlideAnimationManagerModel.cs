namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// Settings shared by the slide animation managers of one screen, so the lists move alike.
	/// </summary>
	public class SlideAnimationManagerModel
	{
		/// <summary>
		/// スライドにかかる秒数
		/// </summary>
		public float _Duration { get { return 0.2f; } }
	}
}
