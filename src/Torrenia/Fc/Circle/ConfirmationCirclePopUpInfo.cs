namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// What the circle confirmation popup shows: the circle, and whether confirming applies to it
	/// (true) or answers its invitation (false).
	/// </summary>
	public class ConfirmationCirclePopUpInfo
	{
		private SearchCircleInfo _info;
		private bool _isApplication;

		public ConfirmationCirclePopUpInfo(SearchCircleInfo info, bool isApplication)
		{
			_info = info;
			_isApplication = isApplication;
		}

		public SearchCircleInfo _Info { get { return _info; } }

		public bool _IsApplication { get { return _isApplication; } }
	}
}
