using System.Collections.Generic;

/// <summary>
/// Event top page information (GET_EVENT_INFO): the kind of event decides which rankings and
/// reward lists the event screens show.
/// </summary>
public class AccumulatedPointsEventModel : Model
{
	/// <summary>マッチングバトルのイベントか</summary>
	public bool _isMatchingEventFlg { get; private set; }

	/// <summary>サークルイベントか</summary>
	public bool IsCircleEventFlg { get; private set; }

	public override void DeSerialize(Dictionary<string, object> jsonObj)
	{
		_isMatchingEventFlg = JsonObject.GetBooleanForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.MATCHING_EVENT_FLG);
		IsCircleEventFlg = JsonObject.GetBooleanForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.CircleEvent.CIRCLE_EVENT_FLG);
	}

	public override Dictionary<string, object> Serialize()
	{
		Dictionary<string, object> jsonObj = new Dictionary<string, object>();
		Lg.d("現在使われておりません");
		return jsonObj;
	}
}
