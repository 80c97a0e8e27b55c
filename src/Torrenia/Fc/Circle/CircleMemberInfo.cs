/*
 * Holds one circle member's profile as read from a server JSON dictionary. Deserialize fills the
 * id, nickname, level, point values and leader-card thumbnail, then derives a login time and a
 * relative last-login text. The enum's labels also link a member to a position button, because
 * GetNowPositionButtonType matches on label text rather than enum order. Apart from the authority
 * set in the constructor, the private fields are written only by Deserialize, so the getters
 * return defaults until it has run.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Torrenia.Fc;
using Extensions;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.Circle
{
	public class CircleMemberInfo
	{
		 private int _mid; 
		 private string _name; 
		 private int _level; 
		 private int _rank; 
		 private int _circrePoint; 
		 private int _investmentPoint; 
		 private ThumbnailBaseInfo _thumbnailBaseInfo; 
		 private System.DateTime _loginInfo; 
		 public bool _isShow = true; 
		 
		 private AuthorityType _authorityType = AuthorityType.Member; 
		 private string _lastLogin;

		 /// <summary>
		 /// Each value carries a Label, and GetNowPositionButtonType compares these label strings.
		 /// Editing a label can make that role fall back to Member there.
		 /// </summary>
		 public enum AuthorityType
		 {
			 [Label("リーダー")]
			 Leader,
			 [Label("サブリーダー")]
			 SubLeader,
			 [Label("アタッカー")]
			 Attacker,
			 [Label("ディフェンダー")]
			 Defender,
			 [Label("メンバー")]
			 Member
		 }

		 public CircleMemberInfo(AuthorityType authorityType)
		 {
			 _authorityType = authorityType;
		 }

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

        public int _Level
        {
            get
            {
                return _level;
            }
        }

        public int _Rank
        {
            get
            {
                return _rank;
            }
        }

        public int _CircrePoint
        {
            get
            {
                return _circrePoint;
            }
        }

        public int _InvestmentPoint
        {
            get
            {
                return _investmentPoint;
            }
        }

        public ThumbnailBaseInfo _ThumbnailBaseInfo
        {
            get
            {
                return _thumbnailBaseInfo;
            }
        }

        public System.DateTime _LoginInfo
        {
            get
            {
                return _loginInfo;
            }
        }

        public string _GetLastLogin
        {
            get
            {
                return _lastLogin;
            }
        }

		 /// <summary>
		 /// Walks every CirclePositionButtonType value and returns the first whose ToLabelName
		 /// equals that of this member's authority. With no match the result stays Member. For
		 /// example, a Defender member returns the button value that shares Defender's label, if
		 /// one exists.
		 /// </summary>
		 public CirclePositionButtonType GetNowPositionButtonType()
		 {
			 var buttonType = CirclePositionButtonType.Member;
			 
			 foreach(CirclePositionButtonType item in System.Enum.GetValues(typeof(CirclePositionButtonType)))
			 {
				 if(item.ToLabelName() == _authorityType.ToLabelName())
				 {
					 buttonType = item;
					 break;
				 }
			 }
			 
			 return buttonType;
		 }
		 
		 public AuthorityType _AuthorityType
		 {
			 get
			 {
				 return _authorityType;
			 }
		 }

		 public void Deserialize(Dictionary<string, object> jsonObj)
		 {
		   _mid = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserInfo.MEMBER_ID);
		   _name = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.UserInfo.NICKNAME);
		   _level = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.UserInfo.LEVEL);
		   _circrePoint = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Circle.UserInfoInCircle.INVESTMENT_POINT);
		   _investmentPoint = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.Circle.UserInfoInCircle.INVESTMENT_MONEY);
		   // Rank is not read from the JSON; every deserialized member gets 1.
		   _rank = 1;
		   
		   setLastLoginTime(jsonObj);
		   
		   _thumbnailBaseInfo = new ThumbnailBaseInfo();
		   _thumbnailBaseInfo.setUserCardInformation(JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.Circle.UserInfoInCircle.USER_LEADER_CARD));
		 }
		 
		 /// <summary>
		 /// Parses LAST_LOGIN into _loginInfo and turns the elapsed time into the coarsest non-zero
		 /// unit. For example, 26 hours gives Days 1 and a day-suffixed text, 90 minutes gives
		 /// Hours 1 and an hour-suffixed text, and 5 minutes gives Minutes 5.
		 /// </summary>
		 private void setLastLoginTime(Dictionary<string, object> jsonObj)
		 {
				   string lastLogin = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.Circle.UserInfoInCircle.LAST_LOGIN);
			   //### 日付の書式nullや空等が帰ってきた時にエラーで落ちるので対策入れました
			   DateTime resultDateTime;
			   if (DateTime.TryParse(lastLogin, out resultDateTime) == true)
			   {
				   _loginInfo = resultDateTime;
			   }
			   else
			   {
				   // Unparseable, null or empty input counts as a login right now, so the text
				   // below falls through to the minute fallback.
				   _loginInfo = DateTime.Now;
			   }
				   
		   DateTime dt = DateTime.Now;
		   TimeSpan ts = dt.Subtract(_loginInfo);
		   if(ts.Days > 0)
		   {
		       _lastLogin = ts.Days + "日前";
		   }
		   else if(ts.Hours > 0)
		   {
		        _lastLogin = ts.Hours + "時間前";
		   }
		   else if(ts.Minutes > 0)
		   {
		        _lastLogin = ts.Minutes + "分前";
		   }
		   else
		   {
		        // Spans under one minute, and a login time in the future (a negative span), both
		        // show one minute.
		        _lastLogin = "1分前";
		   }
		 }
	}
}
