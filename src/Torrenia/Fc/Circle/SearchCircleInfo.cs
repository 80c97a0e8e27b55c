using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// One circle of a search, invitation or application list, built from one entry of the
	/// circle list; _info is the thumbnail of the circle leader's card.
	/// </summary>
	public class SearchCircleInfo
	{
		/// <summary>
		/// Values must equal CircleSearchTopModel.ViewStatus 0-2, which is cast to this enum.
		/// </summary>
		public enum CircleInfoStatus
		{
			Recruitment = 0,
			Solicitation = 1,
			Application = 2,
		}

		public int _guildId;
		public string _name;
		public int _level;
		public int _memberCount;
		public int _memberSlot;
		public string _comment;
		public ThumbnailBaseInfo _info;
		public CircleInfoStatus _status;
		public bool _isShow = true;
		public bool _isRejection = false;

		public SearchCircleInfo(Dictionary<string, object> jsonObj, CircleInfoStatus status)
		{
			_status = status;
			_guildId = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Circle.CircleInfo.CIRCLE_ID);
			_name = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Circle.CircleInfo.CIRCLE_NAME);
			_level = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Circle.CircleInfo.CIRCLE_LEVEL);
			_memberCount = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Circle.CircleInfo.AFFILIATION_COUNT);
			_memberSlot = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Circle.CircleInfo.MEMBER_SLOT_COUNT);
			_comment = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Circle.CIRCLE_COMMENT);
			_info = new ThumbnailBaseInfo();
			_info.setUserCardInformation(JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.Circle.CircleInfo.LEADER_CARD));
		}
	}
}
