/*
 * Wraps one row of the stamp scroll view; the setter stores the given array reference as is.
 */
using UnityEngine;

namespace Torrenia.Fc.Chat
{
	/// <summary>
	/// スタンプビューのスクロール項目
	/// </summary>
	public class StampInformationList {

		private StampInformation [] 	_stampInformations;
		public StampInformation [] _StampInformations { get { return _stampInformations; }}

		public void setStampInformations(StampInformation [] list)
		{
			_stampInformations = list;
		}
	}
}
