/*
 * Holds the friend, applying and approval-pending arrays parsed from a friend list API result, and
 * returns the one that _type selects. It also passes per-item actions (cancel applying, approval,
 * denial, delete) to listeners through UniRx subjects. Each subject is created on demand by its
 * AsObservable method. Until that has happened, the matching trigger method does nothing, so
 * listeners have to subscribe before the actions are raised.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;

namespace Torrenia.Fc.FriendList
{
	public class FriendListModel
	{
		private FriendInfo[] _friendList;
		private FriendInfo[] _applyingList;
		private FriendInfo[] _approvalPendingList;

		/// <summary>
		/// Decides which array GetFriendInfoList returns; callers set it directly.
		/// </summary>
		public FriendInfo.FriendListType _type;

		private Subject<FriendInfo>
			_onCrickCanselApplying,
			_onCrickApproval ,
			_onCrickDenial,
		    _onCrickDelete;

		/// <summary>
		/// Returns null for a _type outside the three handled cases, and returns an array that is
		/// still null if it has not been fetched yet.
		/// </summary>
		public FriendInfo[] GetFriendInfoList ( )
		{
			switch ( _type )
			{
				case FriendInfo.FriendListType.List            : return _friendList;
				case FriendInfo.FriendListType.Applying        : return _applyingList;
				case FriendInfo.FriendListType.ApprovalPending : return _approvalPendingList;
			}
			return null;
		}
	
		/// <summary>
		/// Parses three JSON lists from result._data into FriendInfo arrays, reusing one temporary
		/// list and clearing it between them. All the work happens before the single yield, so a
		/// caller that only starts the coroutine still sees the new arrays straight away.
		/// </summary>
		public IEnumerator FetchFriendInfo ( ApiResult result )
		{
			var friendListArray         = JsonObject.GetListJsonDicForKey ( result._data , JSONKEY_FRIEND_USER_LIST );
			var applyListArray          = JsonObject.GetListJsonDicForKey ( result._data , JSONKEY_FILED_USER_LIST );
			var approveListArray        = JsonObject.GetListJsonDicForKey ( result._data , JSONKEY_APPROVE_USER_LIST );

			List< FriendInfo > tpmList = new List< FriendInfo > ();

			foreach ( Dictionary< string, object > d in friendListArray  )
			{
				var info = new FriendInfo ();
				info.SetInfo( d );
				tpmList.Add ( info );
			}
			// Each fetch replaces the earlier array entirely rather than merging with it.
			_friendList = null;
			_friendList = tpmList.ToArray ();
			tpmList.Clear ();


			foreach ( Dictionary< string, object > d in applyListArray  )
			{			
				var info = new FriendInfo ();
				info.SetInfo ( d );
				tpmList.Add ( info );
			}
			_applyingList = null;
			_applyingList = tpmList.ToArray();
			tpmList.Clear ();


			foreach ( Dictionary< string, object > d in approveListArray )
			{
				var info = new FriendInfo ();
				info.SetInfo( d );
				tpmList.Add ( info );
			}
			_approvalPendingList = null;
			_approvalPendingList = tpmList.ToArray();

			yield return null;
		}
		public void FriendDenial(FriendInfo info)
		{
			// If nobody has requested the observable yet, the event is dropped.
			if ( _onCrickDenial != null  )
			{
				_onCrickDenial.OnNext ( info );
			}
		}
		public IObservable<FriendInfo> FriendDenialAsObservable()
		{
			// The first call creates the subject and later calls return the same one, so every
			// subscriber shares the same stream.
			return _onCrickDenial ?? ( _onCrickDenial = new Subject<FriendInfo> (  ) );
		}
		public void Approval(FriendInfo info)
		{
			if ( _onCrickApproval != null  )
			{
				_onCrickApproval.OnNext ( info );
			}
		}
		public IObservable<FriendInfo> ApprovalAsObservable()
		{
			return _onCrickApproval ?? ( _onCrickApproval = new Subject<FriendInfo> (  ) );
		}
		public void CanselApplying(FriendInfo info)
		{
			if ( _onCrickCanselApplying != null  )
			{
				_onCrickCanselApplying.OnNext ( info );
			}
		}
		public IObservable<FriendInfo> CanselApplyingAsObservable()
		{
			return _onCrickCanselApplying ?? ( _onCrickCanselApplying = new Subject<FriendInfo> (  ) );
		}
		public void Delete(FriendInfo info)
		{
			if ( _onCrickDelete != null  )
			{
				_onCrickDelete.OnNext ( info );
			}
		}
		public IObservable<FriendInfo> DeleteAsObservable()
		{
			return _onCrickDelete ?? ( _onCrickDelete = new Subject<FriendInfo> (  ) );
		}
		// API Json への定数
		private const string 
		JSONKEY_FRIEND_USER_LIST    = "friend_user_list",
		JSONKEY_FILED_USER_LIST     = "filed_user_list",
		JSONKEY_APPROVE_USER_LIST   = "approve_user_list";
	}
}
