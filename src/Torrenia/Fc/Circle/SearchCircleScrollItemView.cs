using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// サークル検索用スクロールアイテム
	/// A tap shows the circle's information; on a received invitation, the accept button asks for
	/// confirmation.
	/// </summary>
	public class SearchCircleScrollItemView : global::Modules.UI.VirtualScrollItem<SearchCircleInfo>
	{
		[SerializeField]
		private Test.Thumbnail.Thumbnail _thumbnail;

		[SerializeField]
		private Text _name;

		[SerializeField]
		private Text _level;

		[SerializeField]
		private Text _member;

		[SerializeField]
		private Text _comment;

		[SerializeField]
		private ButtonEx _informationButton;

		[SerializeField]
		private ButtonEx _acceptButton;

		private CircleSearchTopModel _model;

		private SearchCircleInfo _info;

		/// <summary>
		/// Runs once per created item. Only the first model is kept.
		/// </summary>
		public void setModel(CircleSearchTopModel model)
		{
			if (_model == null)
			{
				_model = model;
			}

			// These handlers read _info at click time, so a recycled item acts on the circle it
			// currently shows.
			_informationButton.onClick.AddListener(() => _model.openCircleInformationPopUp(_info));
			_acceptButton.onClick.AddListener(() => _model.openConfirmationCirclePopUp(new ConfirmationCirclePopUpInfo(_info, false)));
		}

		protected override void UpdateContents(SearchCircleInfo content)
		{
			_info = content;

			_name.text = _info._name;
			_level.text = _info._level.ToString();
			_member.text = _info._memberCount + " / " + _info._memberSlot;
			_comment.text = _info._comment;
			_acceptButton.gameObject.SetActive(_info._status == SearchCircleInfo.CircleInfoStatus.Solicitation);

			_thumbnail.UpdateContents(_info._info);
			_thumbnail.OtherExpansionController.UpdateContentsCard(_info._info._Card);
		}
	}
}
