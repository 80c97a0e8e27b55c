using System.Collections.Generic;
using Torrenia.Fc.CircleEvent;
using Torrenia.Fc.MatchingBattle;

/// <summary>
/// The event top page's information (GET_EVENT_INFO): which kind of event it is, the player's points,
/// rank and rewards, and the event, matching and circle parts.
/// </summary>
public class AccumulatedPointsEventModel : Model
{
	/// <summary>
	/// open_flg values; InAggregate's number is picked, src/ names no other state
	/// </summary>
	public enum EventState
	{
		InAggregate = 2,
	}

	public EventModel _eventModel { get; private set; }
	public MatchingEventModel _matchingEventModel { get; private set; }
	public CircleEventModel circleEventModel { get; private set; }
	public EventState _openFlg { get; private set; }
	public int _experiencePoint { get; private set; }
	public int _ranking { get; private set; }
	public string _noticeText { get; private set; }
	public int _flappyEventId { get; private set; }
	public List<CreateEventRewardModel> _rewardModelList { get; private set; }
	public List<CreateEventRankingRewardModel> _rankingRewardList { get; private set; }

	/// <summary>
	/// Points still missing to the nearest reward above _experiencePoint; 0 once every reward is reached.
	/// </summary>
	public int _nextRewardPoint { get; private set; }

	/// <summary>
	/// 対人戦(マッチングバトル)イベントか
	/// </summary>
	public bool _isMatchingEventFlg { get; private set; }

	/// <summary>
	/// サークルイベントか
	/// </summary>
	public bool IsCircleEventFlg { get; private set; }

	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		_isMatchingEventFlg = JsonObject.GetBooleanForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.MATCHING_EVENT_FLG);
		IsCircleEventFlg = JsonObject.GetBooleanForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.CircleEvent.CIRCLE_EVENT_FLG);
		_eventModel = new EventModel();
		_eventModel.DeSerialize(jsonObj);
		_matchingEventModel = new MatchingEventModel();
		_matchingEventModel.DeSerialize(jsonObj);
		_matchingEventModel.setMatchingRewardModelList(jsonObj);
		_matchingEventModel.setMatchingMidtermRewardModelList(jsonObj);
		circleEventModel = new CircleEventModel();
		circleEventModel.DeSerialize(jsonObj);
		circleEventModel.setCircleRewardModelList(jsonObj);
		_openFlg = (EventState)JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.OPEN_FLG);
		_experiencePoint = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.EXPERIENCE_POINT);
		_ranking = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RANKING);
		_noticeText = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.NOTICE_TEXT);
		_flappyEventId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.FLAPPY_EVENT_ID);
		_rewardModelList = new List<CreateEventRewardModel>();
		_nextRewardPoint = 0;
		foreach (Dictionary<string, object> dic in JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.EXPERIENCE_REWARD_LIST))
		{
			CreateEventRewardModel model = new CreateEventRewardModel();
			model.DeSerialize(dic);
			_rewardModelList.Add(model);
			int rest = model._experiencePoint - _experiencePoint;
			if (rest > 0 && (_nextRewardPoint == 0 || rest < _nextRewardPoint))
			{
				_nextRewardPoint = rest;
			}
		}
		_rankingRewardList = new List<CreateEventRankingRewardModel>();
		foreach (Dictionary<string, object> dic in JsonObject.GetListJsonDicForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.RANKING_REWARD_LIST))
		{
			CreateEventRankingRewardModel model = new CreateEventRankingRewardModel();
			model.DeSerialize(dic);
			_rankingRewardList.Add(model);
		}
	}

	public override Dictionary<string, object> Serialize()
	{
		return new Dictionary<string, object> {
			{ DefsJsonKey.AccumulatedPointsEventTop.MATCHING_EVENT_FLG, _isMatchingEventFlg },
			{ DefsJsonKey.AccumulatedPointsEventTop.CircleEvent.CIRCLE_EVENT_FLG, IsCircleEventFlg },
		};
	}
}
