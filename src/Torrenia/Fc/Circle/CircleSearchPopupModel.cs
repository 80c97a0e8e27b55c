namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// The policy filter chosen in the circle search popup; Recommended (no filter) until changed.
	/// </summary>
	public class CircleSearchPopupModel
	{
		private SearchType _nowSearchType = SearchType.Recommended;

		public SearchType _NowSearchType { get { return _nowSearchType; } }

		public void changeSearchType(SearchType type)
		{
			_nowSearchType = type;
		}
	}
}
