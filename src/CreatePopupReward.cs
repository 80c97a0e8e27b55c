using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Event reward popup: one reward list at a time, chosen with a pull-down whose index the event
/// top maps back to a list (0 ranking, 1 accumulated points, 2 circle ranking or matching wins,
/// 3 matching midterm).
/// </summary>
public class CreatePopupReward : CreatePopup
{
	public enum RewardType
	{
		TotalPoint,
		Ranking,
		CircleRanking,
		MatchingBattle,
		MatchingMidterm,
	}

	[SerializeField]
	private Dropdown _dropdown;

	/// <summary>
	/// The pull-down lists the two common lists, then those of the event's kind.
	/// </summary>
	public void initializeButton(AccumulatedPointsEventModel model)
	{
		List<string> options = new List<string> { "ランキング報酬", "累計ポイント報酬" };
		if (model.IsCircleEventFlg)
		{
			options.Add("サークルランキング報酬");
		}
		else if (model._isMatchingEventFlg)
		{
			options.Add("勝利ポイント報酬");
			options.Add("中間ランキング報酬");
		}
		_dropdown.ClearOptions();
		_dropdown.AddOptions(options.ConvertAll(option => new Dropdown.OptionData(option)));
	}

	/// <summary>
	/// Shows the list from the top and points the pull-down at its type; pullDownAction gets the
	/// index the player picks next.
	/// </summary>
	public void setViewNodeListDataFromReward(RewardType type, NodeInfoList info, UnityAction<int> pullDownAction)
	{
		_dropdown.onValueChanged.RemoveAllListeners();
		_dropdown.value = getPullDownIndex(type);
		_dropdown.onValueChanged.AddListener(pullDownAction);

		_objCreateList.deleteCreateList();
		setViewNodeList(info, true);
	}

	private int getPullDownIndex(RewardType type)
	{
		switch (type)
		{
			case RewardType.Ranking:
				return 0;
			case RewardType.TotalPoint:
				return 1;
			case RewardType.MatchingMidterm:
				return 3;
			default:
				return 2;
		}
	}
}
