/*
 * Drives one reusable row of the friend list. It builds the card and equipment thumbnails once and
 * shows the action buttons that fit the list type. It then refills its text, rank and badge
 * whenever the virtual scroll hands it a different FriendInfo. setModel must run before
 * Initialize, since CreateFriendList reads _model._type to choose the buttons. Thumbnails are
 * drawn only after changeEndFlg sets isEndAnim, so rows updated earlier show text only. The click
 * handlers read _friendInfo when clicked, so each action applies to whichever friend the row shows
 * at that moment.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UniRx;
using Extensions;
using Modules.UI.VirtualScroll;
using Torrenia.Fc.Test.Thumbnail;
using System;

namespace Torrenia.Fc.FriendList
{
	public class FriendScrollItemView : global::Modules.UI.VirtualScrollItem<FriendInfo>
	{
		[SerializeField] private Text _name;
		[SerializeField] private Text _level;
		[SerializeField] private Text _lastUpdate;
		[SerializeField] private Text _profileText;
		[SerializeField] private UserRankView _userRankView;
		[SerializeField] private GameObject _newBadge;

		[SerializeField] private ButtonEx _deleteButton;
		[SerializeField] private ButtonEx _canselButton;
		[SerializeField] private ButtonEx _approvalButton;
		[SerializeField] private ButtonEx _denialButton;

		[SerializeField] private GameObject _thumbnailPrefab;
		[SerializeField] private GameObject _thumbnailRoot;
		[SerializeField] private GameObject _equipThumbnailRoot;

		private Test.Thumbnail.Thumbnail _thumbnail;
		private Test.Thumbnail.Thumbnail _equipThumbnail;

		private FriendListModel _model;

		private FriendInfo _friendInfo;

		/// <summary>
		/// Stays false until changeEndFlg is called; while false, UpdateContents skips all
		/// thumbnail work.
		/// </summary>
		bool isEndAnim;

		//初期化
		public override IObservable<Unit> Initialize()
		{
			CreateFriendList();
			return Observable.ReturnUnit();
		}

		/// <summary>
		/// Sets the flag for every later update and also draws the thumbnails for the friend
		/// already held, if there is one.
		/// </summary>
		public void changeEndFlg()
		{
			isEndAnim = true;

			ThumbnailViewUpdate();
		}

		//フレンドリストを作成
		void CreateFriendList()
		{
			CreateThumbnail();
			// A type outside these three cases leaves every button in whatever active state the
			// prefab had.
			switch (_model._type)
			{
				case FriendInfo.FriendListType.List:
					_deleteButton.gameObject.SetActive(true);
					_canselButton.gameObject.SetActive(false);
					_approvalButton.gameObject.SetActive(false);
					_denialButton.gameObject.SetActive(false);
					break;
				case FriendInfo.FriendListType.Applying:
					_deleteButton.gameObject.SetActive(false);
					_canselButton.gameObject.SetActive(true);
					_approvalButton.gameObject.SetActive(false);
					_denialButton.gameObject.SetActive(false);
					break;
				case FriendInfo.FriendListType.ApprovalPending:
					_deleteButton.gameObject.SetActive(false);
					_canselButton.gameObject.SetActive(false);
					_approvalButton.gameObject.SetActive(true);
					_denialButton.gameObject.SetActive(true);
					break;
			}
		}

		void CreateThumbnail()
		{
			// Both thumbnails come from the same prefab and are made once per row; here they are
			// only sized, and ThumbnailViewUpdate fills in their content.
			_thumbnail = UnityUtility.Instantiate<Test.Thumbnail.Thumbnail>(_thumbnailRoot, _thumbnailPrefab, false);
			_thumbnail.SetSize(130, 130);

			_equipThumbnail = UnityUtility.Instantiate<Test.Thumbnail.Thumbnail>(_equipThumbnailRoot, _thumbnailPrefab, false);
			_equipThumbnail.SetSize(81, 81);
		}

		/// <summary>
		/// フレンド情報を更新
		/// </summary>
		protected override void UpdateContents(FriendInfo content)
		{
			_friendInfo = content;
			// Text is refreshed on every call, but the thumbnails only once the flag is set.
			if (isEndAnim)
			{
				ThumbnailViewUpdate();
			}
			FriendDataUpDate();
		}

		void ThumbnailViewUpdate()
		{
			// _friendInfo is null until the first UpdateContents, so an early changeEndFlg only
			// sets the flag.
			if (_friendInfo != null)
			{
				_thumbnail.UpdateContents(_friendInfo._CardInfo, false);
				_thumbnail.OtherExpansionController.UpdateContentsCard(_friendInfo._CardInfo._Card);

				_equipThumbnail.UpdateContents(_friendInfo._EquipmentInfo, false);
				// An equipment id of 0 skips the extra equipment details, while the base thumbnail
				// is still updated from the same info.
				if (_friendInfo._EquipmentInfo._Equipment._UserEquipment._EquipmentId != 0)
				{
					_equipThumbnail.OtherExpansionController.UpdateContentsEquipment(_friendInfo._EquipmentInfo._Equipment);
				}

				FriendDataUpDate();
			}
		}

		//フレンドのデータを更新
		void FriendDataUpDate()
		{
			_name.text = _friendInfo._Name;
			_level.text = _friendInfo._Level.ToString();
			_lastUpdate.text = "最終ログイン　" + _friendInfo._LastUpdate;
			_profileText.text = _friendInfo._ProfileText;
			_userRankView.setSprite(_friendInfo._Rank);

			int newFriend = _friendInfo._NewFriend;
			// Only the value 1 shows the badge and any other value hides it, so a reused row never
			// keeps the badge of the friend it showed before.
			if (newFriend == 1)
			{
				_newBadge.SetActive(true);
			}
			else
			{
				_newBadge.SetActive(false);
			}
		}
		public void setModel(FriendListModel model)
		{
			// Only the first model is kept, so later calls add no second set of click
			// subscriptions; AddTo ends them with this row.
			if (_model == null)
			{
				_model = model;

				// 削除した際にモデルを更新
				_deleteButton.OnClickAsObservable()
				 .Subscribe(_ =>
				 {
					 _model.Delete(_friendInfo);
				 })
				.AddTo(this);

				//申請の拒否
				_denialButton.OnClickAsObservable()
				 .Subscribe(_ =>
				 {
					 _model.FriendDenial(_friendInfo);
				 })
				.AddTo(this);

				//申請の承認
				_approvalButton.OnClickAsObservable()
				 .Subscribe(_ =>
				 {
					 _model.Approval(_friendInfo);
				 })
				.AddTo(this);

				//申請のキャンセル
				_canselButton.OnClickAsObservable()
				 .Subscribe(_ =>
				 {
					 _model.CanselApplying(_friendInfo);
				 })
				.AddTo(this);
			}
		}
	}
}
