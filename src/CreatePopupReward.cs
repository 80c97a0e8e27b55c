using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Event reward popup: one reward list in the body and a pull-down to switch lists. The pull-down
/// index is the one AccumulatedPointsEventTop.openRewardPopup reads: 0 ranking, 1 total points,
/// 2 circle ranking (circle event) or matching, 3 matching midterm.
/// </summary>
public class CreatePopupReward : CreatePopup
{
	/// <summary>
	/// 表示する報酬の種類
	/// </summary>
	public enum RewardType
	{
		Ranking = 0,
		TotalPoint = 1,
		CircleRanking = 2,
		MatchingBattle = 2,
		MatchingMidterm = 3,
	}

	[SerializeField]
	private Dropdown _dropdown;		//!< 報酬一覧の切り替え

	/// <summary>
	/// イベントの種類に合わせてプルダウンの項目を作る
	/// </summary>
	public void initializeButton(AccumulatedPointsEventModel model)
	{
		List<Dropdown.OptionData> options = new List<Dropdown.OptionData> { new Dropdown.OptionData("ランキング報酬"), new Dropdown.OptionData("累計ポイント報酬") };
		if (model.IsCircleEventFlg)
		{
			options.Add(new Dropdown.OptionData("サークルランキング報酬"));
		}
		else if (model._isMatchingEventFlg)
		{
			options.Add(new Dropdown.OptionData("マッチング報酬"));
			options.Add(new Dropdown.OptionData("中間ランキング報酬"));
		}
		_dropdown.ClearOptions();
		_dropdown.AddOptions(options);
	}

	/// <summary>
	/// 報酬一覧を表示し、プルダウンを表示中の種類に合わせる
	/// </summary>
	public void setViewNodeListDataFromReward(RewardType type, NodeInfoList info, UnityAction<int> pullDownAction)
	{
		// The listener goes before the value is set, so setting it opens nothing again.
		_dropdown.onValueChanged.RemoveAllListeners();
		_dropdown.value = (int)type;
		if (pullDownAction != null)
		{
			_dropdown.onValueChanged.AddListener(pullDownAction);
		}
		setViewNodeList(info, true);
	}
}
