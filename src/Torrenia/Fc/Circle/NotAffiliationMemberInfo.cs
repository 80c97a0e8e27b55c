using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// A user outside the circle (invited, inviting or applying), built from one JSON user object
	/// by Deserialize.
	/// </summary>
	public class NotAffiliationMemberInfo
	{
		 private int _mid;
		 private string _name;
		 private ThumbnailBaseInfo _thumbnailBaseInfo;
		 // Set to false once the user has been handled, which drops the row from the list.
		 public bool _isShow = true;

        public int _Mid
        {
            get
            {
                return _mid;
            }
        }

        public string _Name
        {
            get
            {
                return _name;
            }
        }

        public ThumbnailBaseInfo _ThumbnailBaseInfo
        {
            get
            {
                return _thumbnailBaseInfo;
            }
        }

		 public void Deserialize(Dictionary<string, object> jsonObj)
		 {
		   _mid = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserInfo.MEMBER_ID);
		   _name = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.UserInfo.NICKNAME);
		   _thumbnailBaseInfo = new ThumbnailBaseInfo();
		   _thumbnailBaseInfo.setUserCardInformation(JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.Circle.UserInfoInCircle.USER_LEADER_CARD));
		 }
	}
}
