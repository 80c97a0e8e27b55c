/*
 * Holds one friend entry parsed from a friend list item. SetInfo reads the name, ids, level, last
 * update, rank and a shortened profile text from the dictionary. It also builds thumbnail data for
 * the leader card and for the equipment nested inside that card.
 */
using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;


namespace Torrenia.Fc.FriendList
{
	public class FriendInfo
	{
		public FriendInfo(){}

		/// <summary>
		/// A profile text of this many characters or more is cut in SetInfo.
		/// </summary>
		private int ABRIDGEMENT_PROFILE_TEXT = 16;


		private string _name = string.Empty;
		private int _level;
		private int _mid;
		private int _newFriend;
		private string _screenId = string.Empty;
        private string _lastUpdate = string.Empty;
        private string _profileText = string.Empty;
		public string _Name{ get { return  _name; } }
		public int _Level{ get { return  _level; } }
		public int _Mid{ get { return  _mid; } }
		public int _NewFriend{ get { return  _newFriend; } }
		public string _ScreenId{ get { return _screenId; } }
		public string _LastUpdate{ get { return _lastUpdate; } }
		public string _ProfileText{ get { return _profileText; } }

		private int _rank;
		public ThumbnailBaseInfo _CardInfo{ get{ return _cardInfo; } }
		public ThumbnailBaseInfo _EquipmentInfo{ get{ return _equipmentInfo; } }
		public int _Rank { get { return _rank; } }

		public FriendListType _type;

		private ThumbnailBaseInfo _cardInfo;
		private ThumbnailBaseInfo _equipmentInfo;

		public void SetInfo(Dictionary<string, object> jsonObj)
		{
			_name = JsonObject.GetStringForKey( jsonObj, DefsJsonKey.FriendListNode.NAME );
			_mid = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.FriendListNode.MID );
			_screenId = JsonObject.GetStringForKey( jsonObj, DefsJsonKey.FriendListNode.SCREEN_ID );
			_level = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.FriendListNode.LEVEL );
			_lastUpdate = JsonObject.GetStringForKey( jsonObj, DefsJsonKey.FriendListNode.LAST_UPDATE );
			string comparison = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.FriendListNode.PROFILE_TEXT);
			// Texts shorter than 16 characters stay whole; longer ones keep their first 15
			// characters and get "…". Example: a 20-character text becomes 15 characters plus "…",
			// 16 in total, and a 16-character text is cut the same way.
			_profileText = ABRIDGEMENT_PROFILE_TEXT > comparison.Length ? comparison : comparison.Substring(0, ABRIDGEMENT_PROFILE_TEXT - 1) + "…";

			_newFriend = JsonObject.GetIntegerForKey( jsonObj, DefsJsonKey.FriendListNode.NEW_FRIEND );
			_rank = JsonObject.GetIntegerForKey( jsonObj, "rank_id" );

			_cardInfo = new ThumbnailBaseInfo();
			_cardInfo.setUserCardInformation( JsonObject.GetJsonDicForKey(jsonObj,DefsJsonKey.FriendListNode.LEADER_CARD ));
			// The leader card thumbnail is set to sort by level after it is parsed.
			_cardInfo._Card._CardVariableData._sort = Torrenia.Fc.Test.Card.CardSort.CardSortType.Level;

			_equipmentInfo = new ThumbnailBaseInfo();
			// The equipment dictionary is read from inside the leader card, under EQUIP_IN_LIST,
			// not from the top level of the entry.
			_equipmentInfo.setUserEquipmentInfomation( 
				JsonObject.GetJsonDicForKey( 
					JsonObject.GetJsonDicForKey(jsonObj,DefsJsonKey.FriendListNode.LEADER_CARD ),
					DefsJsonKey.Equipment.EQUIP_IN_LIST 
				) 
            );
		}

		/// <summary>
		/// Names the three lists an entry can belong to; the list screens set the model to Applying
		/// or ApprovalPending.
		/// </summary>
		public enum FriendListType
		{
			List,
			Applying,
			ApprovalPending
		}
    }
}
