/*
 * Sets a reward group's header label to its win-point range, so a model with minimum 10 and
 * maximum 50 shows "勝ち点10〜50".
 */
using Torrenia.Fc.MatchingBattle;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class CreatMatchingRewardHeaderNode : NodeObject
{
	[SerializeField]
	Text _valueText;
	public override void create(object obj, List<UnityAction<object>> actionList)
	{
		MatchingEventRewardModel model = obj as MatchingEventRewardModel;
		this._valueText.text = "勝ち点" + model._minWinPoint.ToString() + "〜" + model._maxWinPoint.ToString();
	}

	public override void createNone()
	{
	}
}
