/*
 * Drives the circle menu screen: setModel hands in the menu model and three popups, then
 * initialize wires the buttons, shows or hides the role-specific ones and toggles the new-item
 * badge. Three buttons open the passed-in popups and four push circle scenes through the
 * SceneManager singleton. setModel has to run before initialize, because changeActiveButtons and
 * CheckNewImageActive read the model at once.
 */
using UnityEngine;
using UnityEngine.UI;
using Torrenia.Fc.Circle;


namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// Circle menu view.
	/// </summary>
	public class CircleMenuView : MonoBehaviour
	{
		[SerializeField]
		private ButtonEx _changeInformationButton;	//!< 情報変更ボタン
		[SerializeField]
		private ButtonEx _dissolutionButtondeItem;	//!< 解散ボタン
		[SerializeField]
		private ButtonEx _withdrawalButton;			//!< 脱退ボタン
		[SerializeField]
		private ButtonEx _memberButton;			//!< メンバー
		[SerializeField]
		private ButtonEx _bulletinBoardButton;		//!< 掲示板へのボタン
		[SerializeField]
		private ButtonEx _facilityInformationButton;		//!< サークル施設詳細ボタン
		[SerializeField]
		private ButtonEx authorityTransferButton;	//!< 権限移譲ボタン
		[SerializeField]
		private Image newImageObj;	//!< 新着情報の「new」画像
	
		/// <summary>
		/// These popups are not serialized here; they arrive through setModel and are only opened
		/// from button listeners.
		/// </summary>
		private ChangeCircleInformationPopUp _changeCircleInformationPopUp;
		private ConfirmationDissolutionPopUp _confirmationDissolutionPopUp;
		private ConfirmationWithdrawalPopUp _confirmationWithdrawalPopUp;
		private CircleMenuModel _model;

		/// <summary>
		/// Sets the model.
		/// </summary>
		/// <param name="model">Model.</param>
		public void setModel(CircleMenuModel model,ChangeCircleInformationPopUp changeCircleInformationPopUp,ConfirmationDissolutionPopUp confirmationDissolutionPopUp,ConfirmationWithdrawalPopUp confirmationWithdrawalPopUp)
		{
				_model = model;
				_changeCircleInformationPopUp = changeCircleInformationPopUp;
				_confirmationDissolutionPopUp = confirmationDissolutionPopUp;
				_confirmationWithdrawalPopUp = confirmationWithdrawalPopUp;
		}
		/// <summary>
		/// Initialize
		/// </summary>
		public void initialize()
		{
					// Listeners are added each time this runs, not replaced, so a second call
					// registers every action again.
					setButtons ();
					changeActiveButtons ();
					CheckNewImageActive ();
		}
	
		/// <summary>
		/// ボタンセット
		/// </summary>
		private void setButtons()
		{
			_changeInformationButton.onClick.AddListener (() => {
					_changeCircleInformationPopUp.open();
			});
			_withdrawalButton.onClick.AddListener (() => {
					_confirmationWithdrawalPopUp.open();
			});
			_dissolutionButtondeItem.onClick.AddListener (() => {
					_confirmationDissolutionPopUp.open();
			});
			_memberButton.onClick.AddListener (() => {
					SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CircleMembers);
			});
			_facilityInformationButton.onClick.AddListener(() => {
					SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CircleFacilities);
			});
			authorityTransferButton.onClick.AddListener(() => { 
				SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CircleLeaderAssign);	
			});
			_bulletinBoardButton.onClick.AddListener (() => {
					SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CircleBulletinBoard);
			});
		}

		/// <summary>
		/// リーダーかどうかによってボタンを外す
		/// </summary>
		public void changeActiveButtons()
		{
			// A leader gets the information-change, dissolution and authority-transfer buttons;
			// anyone else gets only the withdrawal button of these four. The member, bulletin
			// board and facility buttons are left as they are.
			bool isLeader = _model.isLeader ();
			_changeInformationButton.gameObject.SetActive (isLeader);
			_dissolutionButtondeItem.gameObject.SetActive (isLeader);
			_withdrawalButton.gameObject.SetActive (!isLeader);
			authorityTransferButton.gameObject.SetActive (isLeader);
		}

		/// <summary>
		/// 承認依頼機能の新着情報有りかどうかチェック
		/// リーダー＋サブリーダーなら表示
		/// </summary>
		private void CheckNewImageActive()
		{
			// The badge shows only when at least one approval is pending and the user is leader or
			// sub-leader: a leader with 0 pending gets false, a sub-leader with 3 pending gets
			// true, and any other member is hidden.
			var isActive = (_model.NewApprovalMemberNum () <= 0) ? false : true;
			if(_model.isLeader() ||( _model.IsSubLeader() && isActive == true))
			{
				newImageObj.gameObject.SetActive(isActive);
			}else
			{
				newImageObj.gameObject.SetActive(false);
			}
		}

	}
}
