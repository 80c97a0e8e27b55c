using System.Collections.Generic;

/// <summary>
/// The event top page's information (GET_EVENT_INFO): which kind of event it is.
/// </summary>
public class AccumulatedPointsEventModel : Model
{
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
	}

	public override Dictionary<string, object> Serialize()
	{
		return new Dictionary<string, object> {
			{ DefsJsonKey.AccumulatedPointsEventTop.MATCHING_EVENT_FLG, _isMatchingEventFlg },
			{ DefsJsonKey.AccumulatedPointsEventTop.CircleEvent.CIRCLE_EVENT_FLG, IsCircleEventFlg },
		};
	}
}
