using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

namespace Torrenia.Fc.MatchingBattle
{
	public class CreatMatchingMidtermRewardHeaderNode : NodeObject
	{
		[SerializeField]
		Text _valueText;

		public override void create(object obj, List<UnityAction<object>> actionList)
		{
			MatchingEventMidtermRewardModel model = obj as MatchingEventMidtermRewardModel;
			// A single rank is shown on its own. Otherwise a range is shown, for example 2 and 10 give
			// "2〜10位".
			if(model._minRank == model._maxRank)
			{
				_valueText.text = model._minRank.ToString() + "位";
			}
			else
			{
				_valueText.text = model._minRank.ToString() + "〜" + model._maxRank.ToString() + "位";
			}
		}

		public override void createNone()
		{
		}
	}
}
