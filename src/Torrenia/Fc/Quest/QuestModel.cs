using UnityEngine;
using Torrenia.Fc.QuestSelection;


namespace Torrenia.Fc.Quest
{
	/// <summary>
	/// QuestModel
	/// </summary>
	public class QuestModel
	{
		/// <summary>
		/// QuestModelApi.
		/// </summary>
		public class QuestModelApi
		{

		}
	}
}
