/*
 * Shows a player's matching-event standing in one panel that switches between an event view and a
 * daily view. matchingEventInfoInit stores the model, wires both tab buttons so each click calls
 * updateSelectionTab, and then draws the event view. updateSelectionTab re-enables both tabs,
 * calls the writer method for the chosen view and disables the pressed tab, so the active tab
 * cannot be clicked again. Both writer methods relabel the same three header Text fields and read
 * the stored model. Only the event view shows the midterm ranking object.
 */
using UnityEngine;
using Torrenia.Fc.MatchingBattle;
using UnityEngine.UI;
using UniRx;

public class MatchingEventInfo : MonoBehaviour
{
	public enum ButtonType
	{
		Event, Daily
	};

	[SerializeField] GameObject				_middleRankingObj;
	[SerializeField] Text					_totalPointTabText;
	[SerializeField] Text					_rankingTabText;
	[SerializeField] Text					_rewardWinPointTabText;
	[SerializeField] Text					_matchingEventTotalPoint;
	[SerializeField] Text					_matchingEventTotalRanking;
	[SerializeField] Text					_matchingNextReward;
	[SerializeField] Text					_matchingMidtermRanking;
	[SerializeField] Text					_matchingDailyPoint;
	[SerializeField] Text					_matchingDailyRanking;
	[SerializeField] Text					_matchingTotalWinPoint;
	[SerializeField] Torrenia.Fc.ButtonExtension	_eventButton;
	[SerializeField] Torrenia.Fc.ButtonExtension	_dailyButton;
	
	/// <summary>
	/// Read by both writer methods through updateSelectionTab and replaced with the caller's model
	/// in matchingEventInfoInit.
	/// </summary>
	private AccumulatedPointsEventModel		_model = new AccumulatedPointsEventModel();
	
	public void matchingEventInfoInit(AccumulatedPointsEventModel model)
	{
		_model = model;
		
		// AddTo(this) ties each click subscription to this component, so the subscription is
		// disposed when its GameObject is destroyed.
		_eventButton.Button.OnClickAsObservable().Subscribe(_ => 
		{
			updateSelectionTab(ButtonType.Event);
		}).AddTo(this);
		
		_dailyButton.Button.OnClickAsObservable().Subscribe(_ => 
		{
			updateSelectionTab(ButtonType.Daily);
		}).AddTo(this);
		
		updateSelectionTab(ButtonType.Event);
		setMatchingInfo(model);
	}
	
	private void setMatchingInfo(AccumulatedPointsEventModel model)
	{
		_middleRankingObj.gameObject.SetActive(true);
		_totalPointTabText.text = "累計イベントpt";
		_rankingTabText.text = "イベントランキング";
		_rewardWinPointTabText.text = "次の報酬まで";
		
		_matchingEventTotalPoint.text = model._experiencePoint.ToString() + "pt";
		// While the event is aggregating, the rank shows a fixed label whatever its value.
		// Otherwise a rank of 0 or below counts as no rank and shows dashes, and a rank of 12
		// shows 12 followed by the rank suffix.
		if(model._openFlg != AccumulatedPointsEventModel.EventState.InAggregate)
		{
			if(model._ranking > 0)
			{
				_matchingEventTotalRanking.text = model._ranking.ToString() + "位";
			}
			else
			{
				_matchingEventTotalRanking.text = "---";
			}
		}
		else
		{
			_matchingEventTotalRanking.text = "集計中";
		}
		
		// A next-reward value of 0 or below shows the completion label instead of a point count.
		if(model._nextRewardPoint > 0)
		{
			_matchingNextReward.text = model._nextRewardPoint + "pt";
		}
		else
		{
			_matchingNextReward.text = "全て達成しました";
		}
		
		if(model._matchingEventModel._midtermRank > 0)
		{
			_matchingMidtermRanking.text = model._matchingEventModel._midtermRank.ToString() + "位";
		}
		else
		{
			_matchingMidtermRanking.text = "---";
		}
		
	}
	
	private void setMatchingDailyInfo(AccumulatedPointsEventModel model)
	{
		_middleRankingObj.gameObject.SetActive(false);
		_totalPointTabText.text = "デイリーイベントpt";
		_rankingTabText.text = "デイリーランキング";
		_rewardWinPointTabText.text = "累計勝ち点";
		
		// In the aggregating state each value is still printed, but a label or dashes is appended
		// to it instead of the usual unit.
		if(model._openFlg != AccumulatedPointsEventModel.EventState.InAggregate)
		{
			_matchingDailyPoint.text = model._matchingEventModel._dailyPoint.ToString() + "pt";
			_matchingDailyRanking.text = model._matchingEventModel._dailyRank > 0 ? model._matchingEventModel._dailyRank.ToString() + "位" : "---";
			_matchingTotalWinPoint.text = model._matchingEventModel._totalWinPoint.ToString() + "点";
		}
		else
		{
			_matchingDailyPoint.text = model._matchingEventModel._dailyPoint.ToString() + "集計中";
			_matchingDailyRanking.text = model._matchingEventModel._dailyRank.ToString() + "---";
			_matchingTotalWinPoint.text = model._matchingEventModel._totalWinPoint.ToString() + "---";
		}
		
	}
	
	private void updateSelectionTab(ButtonType type)
	{
		// All tabs are enabled first, so the tab pressed earlier becomes clickable again before
		// the new one is disabled.
		Torrenia.Fc.ButtonExtension[] buttons = { _eventButton, _dailyButton };
		foreach( var button in buttons ) 
		{
			button.Button.interactable = true;
		}
		
		Torrenia.Fc.ButtonExtension pushedbtn = null;
		switch( type )
		{
			case ButtonType.Event:
				pushedbtn = _eventButton;
				setMatchingInfo(_model);
				break;
			case ButtonType.Daily:
				pushedbtn = _dailyButton;
				setMatchingDailyInfo(_model);
				break;
		}
		// pushedbtn stays null only for a type outside the two cases. In that case both tabs are
		// left enabled and no view is redrawn.
		if( pushedbtn != null ) {
			pushedbtn.Button.interactable = false;
		}
	}
}
