using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// 未所属メンバー用スクロールアイテム
	/// Shows the buttons of the list being viewed: invite, cancel the invitation, or approve and
	/// deny an application. Each opens the confirmation popup for the user shown.
	/// </summary>
	public class NotAffiliationMembersScrollItemView : global::Modules.UI.VirtualScrollItem<NotAffiliationMemberInfo>
	{
		[SerializeField]
		private Test.Thumbnail.Thumbnail _thumbnail;

		[SerializeField]
		private Text _name;

		[SerializeField]
		private ButtonEx _inviteButton;

		[SerializeField]
		private ButtonEx _cancelInviteButton;

		[SerializeField]
		private ButtonEx _approveButton;

		[SerializeField]
		private ButtonEx _denialButton;

		private CircleMembersModel _model;
		
		private NotAffiliationMemberInfo _info;

		/// <summary>
		/// Runs once per created item. Only the first model is kept, so later calls cannot swap it.
		/// </summary>
		public void setModel(CircleMembersModel model)
		{
			if (_model == null)
			{
				_model = model;
			}

			// These handlers read _info at click time, so a recycled item acts on the user it
			// currently shows.
			_inviteButton.onClick.AddListener(() => openConfirmationUserPopUp(ConfirmationUserPopUpModel.ApiType.Invite, "このユーザーを勧誘しますか？"));
			_cancelInviteButton.onClick.AddListener(() => openConfirmationUserPopUp(ConfirmationUserPopUpModel.ApiType.CancelInvite, "このユーザーへの勧誘を取り消しますか？"));
			_approveButton.onClick.AddListener(() => openConfirmationUserPopUp(ConfirmationUserPopUpModel.ApiType.Approve, "このユーザーの加入を承認しますか？"));
			_denialButton.onClick.AddListener(() => openConfirmationUserPopUp(ConfirmationUserPopUpModel.ApiType.Denial, "このユーザーの加入を拒否しますか？"));
		}

		protected override void UpdateContents(NotAffiliationMemberInfo content)
		{
			_info = content;

			CircleMembersViewType type = _model._CircleMembersViewType;
			_inviteButton.gameObject.SetActive(type == CircleMembersViewType.Invite);
			_cancelInviteButton.gameObject.SetActive(type == CircleMembersViewType.Invited);
			_approveButton.gameObject.SetActive(type == CircleMembersViewType.Approval);
			_denialButton.gameObject.SetActive(type == CircleMembersViewType.Approval);

			_name.text = _info._Name;

			_thumbnail.UpdateContents(content._ThumbnailBaseInfo);
			_thumbnail.OtherExpansionController.UpdateContentsCard(content._ThumbnailBaseInfo._Card);
		}

		private void openConfirmationUserPopUp(ConfirmationUserPopUpModel.ApiType type, string text)
		{
			var param = new ConfirmationUserPopUpModel(_model, type, text);
			param.setNotAffiliationMemberInfo(_info);
			_model.OnOpenConfirmationUserPopUp(param);
		}
	}
}
