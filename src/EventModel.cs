/*
 * Holds one event's schedule, type, asset location and feature flags, all filled by DeSerialize
 * from the event info object of a JSON dictionary and read-only afterwards. Each time has a
 * matching string property that formats it as zero-padded month/day and 24-hour hour:minute,
 * without a year. Serialize produces nothing, so the model is only read from JSON, never written
 * back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UniRx;

public class EventModel : Model {

    /// <summary>
    /// イベントタイプ
    /// </summary>
    public enum EventType {
        /// <summary>
        /// APイベント
        /// </summary>
        APEvent = 1,

        /// <summary>
        /// BPイベント
        /// </summary>
        BPEvent,

        /// <summary>
        /// レイドポイントイベント
        /// </summary>
        RaidPointEvent,

        /// <summary>
        /// バトル勝利ポイントイベント
        /// </summary>
        BattleVictoryPointEvent,

        /// <summary>
        /// マッチングバトルイベント
        /// </summary>
        MatchingBattleEvent,

        /// <summary>
        /// サークルイベント
        /// </summary>
        CircleEvent
    }

    public EventModel() {
    }

    public int _eventId {
        get;
        private set;
    }

    public EventType _eventType{
        get;
        private set;
    }

    public string _assetUrl{
        get;
        private set;
    }

    /// <summary>
    /// Keeps the event type exactly as received, while _eventType may be remapped by DeSerialize;
    /// use this one to tell matching battle and circle events apart.
    /// </summary>
    public EventType nowEventType {
        get;
        private set;
    }

    /// <summary>
    /// 開催日時
    /// </summary>
    public DateTime _startTime {
        get;
        private set;
    }
    public string _getStartTimeToString {
        get {
            return _startTime.ToString("MM/dd HH:mm");
        }
    }

    /// <summary>
    /// 終了日時
    /// </summary>
    public DateTime _endTime {
        get;
        private set;
    }
    public string _getEndTimeToString {
        get {
            return _endTime.ToString("MM/dd HH:mm");
        }
    }

    /// <summary>
    /// 公開開始日時
    /// </summary>
    public DateTime _pageStartTime {
        get;
        private set;
    }
    public string _getPageStartTime {
        get {
            return _pageStartTime.ToString("MM/dd HH:mm");
        }
    }

    /// <summary>
    /// 公開終了日時
    /// </summary>
    public DateTime _pageEndTime {
        get;
        private set;
    }
    public string _getPageEndTime {
        get {
            return _pageEndTime.ToString("MM/dd HH:mm");
        }
    }

    /// <summary>
    /// ランキング公開日時
    /// </summary>
    public DateTime _rankingOpenTime {
        get;
        private set;
    }
    public string _getRankingOpenTime {
        get {
            return _rankingOpenTime.ToString("MM/dd HH:mm");
        }
    }

    /// <summary>
    /// Rankingのフラグ
    /// </summary>
    public bool _rankingFlg {
        get;
        private set;
    }

    /// <summary>
    /// 報酬のフラグ
    /// </summary>    
    public bool _rewardFlg {
        get;
        private set;
    }

    /// <summary>
    ///　交換所のフラグ
    /// </summary>
    public bool _exchangeFlg {
        get;
        private set;
    }

    /// <summary>
    /// データ解析
    /// </summary>
    /// <param name="jsonObj">Json object.</param>
    public override void DeSerialize(Dictionary<string, object> jsonObj) {
        // When the event info object is missing, nothing below runs and every property keeps its
        // default: id 0, an event type of zero that names no member, a null URL, DateTime.MinValue
        // times and false flags.
        var eventInfo = JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.AccumulatedPointsEventTop.EventModel.EVENT_INFO);

        if (eventInfo != null) {
            _eventId = JsonObject.GetIntegerForKey(eventInfo, DefsJsonKey.AccumulatedPointsEventTop.EventModel.EVENT_ID);
            _eventType = (EventType)JsonObject.GetIntegerForKey(eventInfo, DefsJsonKey.AccumulatedPointsEventTop.EventModel.EVENT_TYPE);
            nowEventType = _eventType;
            // Matching battle and circle events are folded into RaidPointEvent in _eventType, so
            // code branching on it treats them as raid point events; nowEventType still holds the
            // received type. For example, a received 6 leaves nowEventType as CircleEvent and
            // _eventType as RaidPointEvent.
            if (_eventType == EventType.MatchingBattleEvent || _eventType == EventType.CircleEvent) _eventType = EventType.RaidPointEvent;
            _assetUrl = JsonObject.GetStringForKey(eventInfo, DefsJsonKey.AccumulatedPointsEventTop.EventModel.ASSET_URL);
            var startTime = JsonObject.GetStringForKey(eventInfo, DefsJsonKey.AccumulatedPointsEventTop.EventModel.START_TIME);
            var endTime = JsonObject.GetStringForKey(eventInfo, DefsJsonKey.AccumulatedPointsEventTop.EventModel.END_TIME);
            var pageStartTime = JsonObject.GetStringForKey(eventInfo, DefsJsonKey.AccumulatedPointsEventTop.EventModel.PAGE_START_TIME);
            var pageEndTime = JsonObject.GetStringForKey(eventInfo, DefsJsonKey.AccumulatedPointsEventTop.EventModel.PAGE_END_TIME);
            var rankingOpenTime = JsonObject.GetStringForKey(eventInfo, DefsJsonKey.AccumulatedPointsEventTop.EventModel.RANKING_OPEN_TIME);

            // Each time falls back to the same fixed far-future moment when its string is null or
            // empty, so an unset time compares as later than the present. DateTime.Parse uses the
            // current culture and throws FormatException for a non-empty string it cannot read.
            if (!string.IsNullOrEmpty(startTime)) {
                _startTime = DateTime.Parse(startTime);
            }
            else {
                _startTime = DateTime.Parse("2099-12-31 23:59:59");
            }

            if (!string.IsNullOrEmpty(endTime)) {
                _endTime = DateTime.Parse(endTime);
            }
            else {
                _endTime = DateTime.Parse("2099-12-31 23:59:59");
            }

            if (!string.IsNullOrEmpty(pageStartTime)) {
                _pageStartTime = DateTime.Parse(pageStartTime);
            }
            else {
                _pageStartTime = DateTime.Parse("2099-12-31 23:59:59");
            }

            if (!string.IsNullOrEmpty(pageEndTime)) {
                _pageEndTime = DateTime.Parse(pageEndTime);
            }
            else {
                _pageEndTime = DateTime.Parse("2099-12-31 23:59:59");
            }

            if (!string.IsNullOrEmpty(rankingOpenTime)) {
                _rankingOpenTime = DateTime.Parse(rankingOpenTime);
            }
            else {
                _rankingOpenTime = DateTime.Parse("2099-12-31 23:59:59");
            }

            // Only an integer of exactly 1 turns a flag on; 0, 2 or any other value leaves it
            // false.
            _rankingFlg = JsonObject.GetIntegerForKey(eventInfo, DefsJsonKey.AccumulatedPointsEventTop.EventModel.RANKING_FLG) == 1 ? true : false;
            _exchangeFlg = JsonObject.GetIntegerForKey(eventInfo, DefsJsonKey.AccumulatedPointsEventTop.EventModel.EXCHANGE_FLG) == 1 ? true : false;
            _rewardFlg = JsonObject.GetIntegerForKey(eventInfo, DefsJsonKey.AccumulatedPointsEventTop.EventModel.REWARD_FLG) == 1 ? true : false;
        }
    }

    /// <summary>
    /// Callers get null rather than a dictionary, so this model cannot be written back out through
    /// Serialize.
    /// </summary>
    public override Dictionary<string, object> Serialize() {
        return null;
    }
}
