using UnityEngine;
using Torrenia.Fc.QuestSelection;

using Torrenia.Fc.ApiRequest;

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
