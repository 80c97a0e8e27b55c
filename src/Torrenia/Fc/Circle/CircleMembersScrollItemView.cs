/*
 * Renders one row of the circle member list. The virtual scroll passes each CircleMemberInfo to
 * UpdateContents, which fills the texts and thumbnail and decides which management buttons are
 * visible. setModel must run before the first UpdateContents, because both the button handlers and
 * the visibility logic read _model. The expel and takeover buttons wrap the row's current member
 * in a ConfirmationUserPopUpModel and hand it to the model to open the confirmation popup, and the
 * position button asks the model to open position selection. A long press on another member's row
 * stores that member's id and the current scene in the cache, then pushes the profile scene.
 */
using Torrenia.Fc.Test.Thumbnail;
using UnityEngine;
using System;
using UnityEngine.UI;
using UniRx;
using Extensions;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// サークルメンバー用スクロールアイテム
	/// </summary>
	public class CircleMembersScrollItemView : global::Modules.UI.VirtualScrollItem<CircleMemberInfo>
	{
		[SerializeField]
		private Test.Thumbnail.Thumbnail _thumbnail;

		[SerializeField]
		private Image _leader;

		[SerializeField]
		private Text _name;

		[SerializeField]
		private Text _level;
		
		[SerializeField]
		private Text _circlePoint;
		
		[SerializeField]
		private Text _investmentPoint;

		[SerializeField]
		private Text _login;

		[SerializeField]
		private Text positionText;

		[SerializeField]
		private GameObject _objButtons;

		[SerializeField]
		private ButtonEx _expulsButton;

		[SerializeField]
		private ButtonEx _takeoverButton;

		[SerializeField]
		private ButtonEx addPositionButton;
		
		[SerializeField] private ButtonEx longPressButton;

		private CircleMembersModel _model;
		
		private CircleMemberInfo _info;

		public void setModel(CircleMembersModel model)
		{
			// Keeps only the first model passed in, but the listeners below are added on every
			// call.
			if (_model == null)
			{
				_model = model;
			}

			// The handlers read _info when clicked, not when added, so a recycled row acts on
			// whichever member it shows at that moment.
			_expulsButton.onClick.AddListener(() =>
			{
				var param = new ConfirmationUserPopUpModel(_model, ConfirmationUserPopUpModel.ApiType.Expuls, "このユーザーを除名しますか？");
				param.setCircleMemberInfo(_info);
				_model.OnOpenConfirmationUserPopUp(param);
			});

			_takeoverButton.onClick.AddListener(() =>
			{
				var param = new ConfirmationUserPopUpModel(_model, ConfirmationUserPopUpModel.ApiType.Takeover, "このユーザーに権限を譲渡しますか？");
				param.setCircleMemberInfo(_info);
				_model.OnOpenConfirmationUserPopUp(param);
			});
			
			addPositionButton.onClick.AddListener(() =>
			{
				_model.OnOpenSelectPositionPopup(_info);
			});
		}

		protected override void UpdateContents(CircleMemberInfo content)
		{
			_info = content;
			// A leader row shows the leader mark, and for a leader viewer it hides the whole
			// button group.
			var flg = _info._AuthorityType == CircleMemberInfo.AuthorityType.Leader;
			_leader.enabled = flg;

			// Only a viewer flagged as leader can see management buttons; for anyone else the
			// group is hidden.
			if (_model._isLeader)
			{
				_objButtons.SetActive(flg ? false : true);

				// 活動報告ページから来たのか、メンバーリストから来たのか判定し、UIを切り替える
				var recentScene =
				(
					SceneManager.Scenes)System.Enum.Parse(typeof(SceneManager.Scenes),
					SingletonMonoBehaviour<SceneManager>.Instance.getRecentSceneName()
				);
				// Enum.Parse throws if the recent scene name is not a Scenes member. Coming from
				// the member list hides takeover and ties expulsion to the circle event flag.
				// Coming from leader assignment hides the position and expel buttons. Any other
				// scene leaves them as they were.
				if (recentScene == SceneManager.Scenes.CircleMembers)
				{
					_takeoverButton.gameObject.SetActive(false);
					_expulsButton.gameObject.SetActive(!_model._CircleInformation.IsCircleEventFlg);
				}
				else if (recentScene == SceneManager.Scenes.CircleLeaderAssign)
				{
					addPositionButton.gameObject.SetActive(false);
					_expulsButton.gameObject.SetActive(false);
				}
			}
			else
			{
				_objButtons.SetActive(false);
			}

			// This is re-evaluated for each content because a recycled row may now show the
			// viewer's own entry.
			SetLongPressAction();


			_name.text = _info._Name;
			_level.text = _info._Level.ToString();
			_login.text = _info._GetLastLogin;
			positionText.text = _info._AuthorityType.ToLabelName();
			_investmentPoint.text = _info._InvestmentPoint.ToString();
			_circlePoint.text = _info._CircrePoint.ToString();

			_thumbnail.UpdateContents(content._ThumbnailBaseInfo);
			_thumbnail.OtherExpansionController.UpdateContentsCard(content._ThumbnailBaseInfo._Card);
		}

		/// <summary>
		/// 長押しの処理をセットする
		/// </summary>
		private void SetLongPressAction()
		{
			// Comparing ids makes long presses on the viewer's own row do nothing. The delegate is
			// cleared because the row may have shown another member before.
			bool isOwn = _model.Mid == _info._Mid;
			if (isOwn)
			{
				longPressButton._delegateLongPressEnd = null;
				return;
			}
			longPressButton._delegateLongPressEnd = TransferProfileScene;
		}
		
		/// <summary>
		/// プロフィールシーンに遷移する
		/// </summary>
		private void TransferProfileScene()
		{
			// Both cache entries are written before pushScene. The recent scene name is parsed
			// into Scenes and stored as the back scene.
			Cache.getInstance().set(DefsCache.Profile.MID, _info._Mid);
			
			string sceneName = SingletonMonoBehaviour<SceneManager>.Instance.getRecentSceneName();
			SceneManager.Scenes scene = (SceneManager.Scenes)Enum.Parse(typeof(SceneManager.Scenes), sceneName);
			Cache.getInstance().set(DefsCache.BackScene.BACK_SCENE, scene);
			
			SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Profile);
		}
	}
}
