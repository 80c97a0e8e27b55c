namespace Torrenia.Fc.Test.Card
{
	/// <summary>
	/// Per-equipment UI state kept apart from the stored record; the lock flag is copied once at
	/// construction.
	/// </summary>
	public class EquipmentVariableData
	{
		public bool _keyLockFlg;
		public bool _selectFlg;
		public bool _choiceFlg;
		public bool _nowUseFlg;
		public bool _noAvailable;
		public bool _isDelFlg;
		public bool _canSelect = true;
		public CardSort.CardSortType _sort = CardSort.CardSortType.UserEquipmentId;

		public EquipmentVariableData(UserEquipmentInformation info)
		{
			_keyLockFlg = info._LockFlg;
		}
	}
}
