/*
 * Describes one pending member action for ConfirmationUserPopUp: an ApiType, the prompt text, and
 * the member it targets. Takeover and Expuls target a CircleMemberInfo set with
 * setCircleMemberInfo. The other four types target a NotAffiliationMemberInfo set with
 * setNotAffiliationMemberInfo. getUserName, getThumbnailInfo and ExeApi pick the matching info by
 * type, and ExeApi forwards to the corresponding CircleMembersModel method.
 */
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.Circle
{
	public class ConfirmationUserPopUpModel
	{
		public enum ApiType
		{
			Invite,
			CancelInvite,
			Approve,
			Denial,
			Expuls,
			Takeover,
		}
		// 表示用
		private NotAffiliationMemberInfo _selectInfo;

		private CircleMemberInfo _memberInfo;

		private string _text;

		private ApiType _type;

		private CircleMembersModel _model;

		public NotAffiliationMemberInfo _SelectInfo
		{
			get { return _selectInfo; }
		}

		public CircleMemberInfo _MemberInfo
		{
			get { return _memberInfo; }
		}

		public string _Text
		{
			get { return _text; }
		}

		public ApiType _Type
		{
			get { return _type; }
		}

		public ConfirmationUserPopUpModel(CircleMembersModel model, ApiType type, string text)
		{
			_type = type;
			_model = model;
			_text = text;
		}

		public void setNotAffiliationMemberInfo(NotAffiliationMemberInfo info)
		{
			_selectInfo = info;
		}

		public void setCircleMemberInfo(CircleMemberInfo info)
		{
			_memberInfo = info;
		}

		public string getUserName()
		{
			// The other info field is never consulted, so only the one matching the type needs to
			// be set before this is called.
			if (_type == ApiType.Takeover || _type == ApiType.Expuls)
			{
				return _memberInfo._Name;
			}
			return _selectInfo._Name;
		}
		
		public ThumbnailBaseInfo getThumbnailInfo()
		{
			if (_type == ApiType.Takeover || _type == ApiType.Expuls)
			{
				return _memberInfo._ThumbnailBaseInfo;
			}
			return _selectInfo._ThumbnailBaseInfo;
		}

		public void ExeApi()
		{
			switch (_type)
			{
				case ApiType.Invite:
					_model.ExeInvite(_selectInfo);
					break;

				case ApiType.CancelInvite:
					_model.ExeCancelInvite(_selectInfo);
					break;

				case ApiType.Approve:
					_model.ExeApprove(_selectInfo);
					break;

				case ApiType.Denial:
					_model.ExeDenial(_selectInfo);
					break;

				case ApiType.Expuls:
					_model.ExeExpuls(_memberInfo);
					break;

				case ApiType.Takeover:
					_model.ExeTakeover(_memberInfo);
					break;
			}
		}
	}
}
