/*
 * Parses and holds one circle's details from a circle detail API response, exposed through
 * read-only properties, along with a nested leader record. Deserialize fills the fields only when
 * the response contains the circle info object, and it returns whether it did. The cache uses that
 * result to tell membership from non-membership. The gauge ratio and the event flag are derived
 * from stored integers.
 */
using System.Collections.Generic;
using Torrenia.Fc.Chat;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.Circle
{
/// <summary>
/// サークル情報.
/// </summary>
public class CircleInformation
{
// ----------------------------------
// values.
// ----------------------------------
    private int _guildId;

    /// <summary>
    /// The name and comment start empty, so labels show blank text rather than null before the
    /// first parse.
    /// </summary>
    private string _name = string.Empty;

    private int _level;

    private int _leaderMid;

    /// <summary>
    /// Deserialize clears this list and then adds the sub leaders again.
    /// </summary>
    private List<int> subLeaderMidList = new List<int>();

    private int _totalExperience;

    private int _gaugePoint;

    private int _maxGaugePoint;

    private int _memberCount;

    private int _memberSlot;

    private string _comment = string.Empty;

    private int _policyType = 0;

    private bool _autoApproval;

    private int newApprovalMember = 0;

    private int newApprovalFlag = 0;

    //チェック判定のみに使用
    private int circleEventFlg = 0;

    private CircleLeaderInformation _leaderInfo;

// ------------------------------------
// Comon methods.
// ------------------------------------
    public int _GuildId
    {
        get
        {
            return _guildId;
        }
    }


    public string _Name
    {
        get
        {
            return _name;
        }
    }

    public int _Level
    {
        get
        {
            return _level;
        }
    }

    public int _LeaderMid
    {
        get
        {
            return _leaderMid;
        }
    }
    public List<int> SubLeaderMidList
    {
        get
        {
            return subLeaderMidList;
        }
    }

    public int _TotalExperience
    {
        get
        {
            return _totalExperience;
        }
    }

    public int _GaugePoint
    {
        get
        {
            return _gaugePoint;
        }
    }

    public int _MaxGaugePoint
    {
        get
        {
            return _maxGaugePoint;
        }
    }

    /// <summary>
    /// The ratio used for the slider, e.g. 30 / 120 = 0.25. When _maxGaugePoint is 0, the ratio
    /// is 0.
    /// </summary>
    public float _Gauge
    {
        get
        {
            if (_maxGaugePoint == 0)
            {
                return 0f;
            }
            return (float)_gaugePoint / (float)_maxGaugePoint;
        }
    }

    public int _MemberCount
    {
        get
        {
            return _memberCount;
        }
    }

    public int _MemberSlot
    {
        get
        {
            return _memberSlot;
        }
    }
    public string _Comment
    {
        get
        {
            return _comment;
        }
    }
    public int _PolicyType
    {
        get
        {
            return _policyType;
        }
    }
    public bool _AutoApproval
    {
        get
        {
            return _autoApproval;
        }
    }
    public int NewApprovalMember
    {
        get
        {
            return newApprovalMember;
        }
    }
    public int NewApprovalFlag
    {
        get
        {
            return newApprovalFlag;
        }
    }

    /// <summary>
    /// True only when the stored flag is exactly 1; 0, 2 or any other value gives false.
    /// </summary>
    public bool IsCircleEventFlg
    {
        get
        {
            var bEventFlg = false;

            if (circleEventFlg == 1)
            {
                bEventFlg = true;
            }

            return bEventFlg;
        }
    }

    /// <summary>
    /// サークルリーダー情報.
    /// </summary>
    public CircleLeaderInformation _LeaderInfo
    {
        get
        {
            return _leaderInfo;
        }
    }

// ------------------------------------
// Player methods.
// ------------------------------------
    public bool Deserialize(ApiResult result)
    {
        // The event flag is read from the top level of the response before the circle info check,
        // so it is updated even when Deserialize returns false.
        circleEventFlg = JsonObject.GetIntegerForKey(result._data, DefsJsonKey.AccumulatedPointsEventTop.CircleEvent.CIRCLE_EVENT_FLG);

        var circleInfo = JsonObject.GetJsonDicForKey(result._data, DefsJsonKey.Circle.CircleInfo.CIRCLE_INFO);
        // When the circle info object is missing, every other field keeps its previous value and
        // false is returned.
        if (circleInfo != null)
        {
            _guildId = JsonObject.GetIntegerForKey(circleInfo, DefsJsonKey.Circle.CircleInfo.CIRCLE_ID);
            _name = JsonObject.GetStringForKey(circleInfo, DefsJsonKey.Circle.CircleInfo.CIRCLE_NAME);
            _leaderMid = JsonObject.GetIntegerForKey(circleInfo, DefsJsonKey.Circle.CircleInfo.CIRCLE_LEADER_MID);
            // Zero ids are skipped, so the list holds zero, one or two entries; e.g. values 0 and
            // 1234 give a list of just 1234.
            var keys = new string[] { "sub_leader_1", "sub_leader_2" };
            subLeaderMidList.Clear();
            foreach (var tmpKey in keys)
            {
                var tmp = JsonObject.GetIntegerForKey(circleInfo, tmpKey);
                if (tmp != 0)
                {
                    subLeaderMidList.Add(tmp);
                }
            }
            _level = JsonObject.GetIntegerForKey(circleInfo, DefsJsonKey.Circle.CircleInfo.CIRCLE_LEVEL);
            _totalExperience = JsonObject.GetIntegerForKey(circleInfo, DefsJsonKey.Circle.CircleInfo.TOTAL_EXPERIENCE);
            _gaugePoint = JsonObject.GetIntegerForKey(circleInfo, DefsJsonKey.Circle.CircleInfo.GAUGE_POINT);
            _maxGaugePoint = JsonObject.GetIntegerForKey(circleInfo, DefsJsonKey.Circle.CircleInfo.MAX_GAUGE_POINT);
            _memberCount = JsonObject.GetIntegerForKey(circleInfo, DefsJsonKey.Circle.CircleInfo.AFFILIATION_COUNT);
            _memberSlot = JsonObject.GetIntegerForKey(circleInfo, DefsJsonKey.Circle.CircleInfo.MEMBER_SLOT_COUNT);

            _comment = JsonObject.GetStringForKey(circleInfo, DefsJsonKey.Circle.CIRCLE_COMMENT);
            _policyType = JsonObject.GetIntegerForKey(circleInfo, DefsJsonKey.Circle.POLICY_TYPE);
            // Auto approval is true only for the value 1.
            _autoApproval = JsonObject.GetIntegerForKey(circleInfo, DefsJsonKey.Circle.AUTO_APPROVAL) == 1;
            // The leader object is read from the top level of the response, not from the circle
            // info object.
            var leaderInfo = JsonObject.GetJsonDicForKey( result._data, DefsJsonKey.Circle.CircleInfo.CIRCLE_LEADER);
            // Both approval values come from the circle info object; the information view shows
            // its badge when the flag is positive.
            newApprovalFlag = JsonObject.GetIntegerForKey(circleInfo, DefsJsonKey.Circle.CircleInfo.APPROVAL_FLAG);
            newApprovalMember = JsonObject.GetIntegerForKey(circleInfo, DefsJsonKey.Circle.CircleInfo.APPROVAL_MEMBER_COUNT);
            // リーダー情報.
            _leaderInfo = new CircleLeaderInformation();
            // A new leader record replaces the old one on each successful parse.
            _leaderInfo.Deserialize(leaderInfo);

            return true;
        }
        return false;
    }
}

/// <summary>
/// サークルリーダー情報.
/// </summary>
public class CircleLeaderInformation
{
// ----------------------------------
// values.
// ----------------------------------
    private string _name;

    private int _userLevel;

    private ThumbnailBaseInfo _thumbnailBaseInfo;

// ----------------------------------
// Comon methods.
// ----------------------------------
    public string _Name
    {
        get
        {
            return _name;
        }
    }

    public int _UserLevel
    {
        get
        {
            return _userLevel;
        }
    }

    public ThumbnailBaseInfo _ThumbnailBaseInfo
    {
        get
        {
            return _thumbnailBaseInfo;
        }
    }

// ----------------------------------
// Player methods.
// ----------------------------------
    public void Deserialize(Dictionary<string, object> jsonObj)
    {
        // Reads the nickname and level from the leader object, then builds fresh thumbnail data
        // from the leader card object nested in it.
        _name = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.UserInfo.NICKNAME);
        _userLevel = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserInfo.LEVEL);
        // サムネイルデータ.
        _thumbnailBaseInfo = new ThumbnailBaseInfo();
        _thumbnailBaseInfo.setUserCardInformation(JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.Circle.CircleInfo.LEADER_CARD));
    }
}

} // namespace Torrenia.Fc.Circle {
