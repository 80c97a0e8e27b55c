/*
 * Coordinates the member screen. initialize subscribes to the model's update notifications and
 * gives the shared slide-animation model to both list animators. It then sets up the menu and
 * awaits setup of the member scroll and the non-member scroll, in that order. On each update
 * notification it slides both lists out and fetches the list for the current view type. Next it
 * refreshes the model's arrays, then redraws and slides in only the list that matches that type.
 * The model's animation flag brackets the whole sequence.
 */
using System.Collections;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// サークルメンバー用View
	/// </summary>
	public class CircleMembersView : MonoBehaviour
	{
		[SerializeField]
		private CircleMembersMenu _circleMembersMenu;

		[SerializeField]
		private CircleMembersScrollView _circleMembersScrollView;

		[SerializeField]
		private NotAffiliationMembersScrollView _notAffiliationMembersScrollView;

		[SerializeField]
		private SlideAnimationManager _circleMemberListSlideAnimationManager;

		[SerializeField]
		private SlideAnimationManager _notAffiliationMemberListSlideAnimationManager;
		
		[SerializeField]
		private ButtonEx searchButton;

		private CircleMembersModel _circleMembersModel;

		public IEnumerator initialize(CircleMembersModel model)
		{
			_circleMembersModel = model;

			// 更新通知
			_circleMembersModel.OnUpdateViewAsObservable()
				.Subscribe(OnUpdateView)
				.AddTo(this);

			_circleMemberListSlideAnimationManager.setModel(_circleMembersModel._SlideAnimationManagerModel);
			_notAffiliationMemberListSlideAnimationManager.setModel(_circleMembersModel._SlideAnimationManagerModel);

			_circleMembersMenu.initialize(_circleMembersModel);
			yield return _circleMembersScrollView.Initialize(_circleMembersModel).ToYieldInstruction();
			yield return _notAffiliationMembersScrollView.Initialize(_circleMembersModel).ToYieldInstruction();
		}
		
		private void OnUpdateView(bool isAnimation)
		{
			// A true value only logs and drops the request, so no second refresh sequence starts.
			if (!isAnimation)
			{
				StartCoroutine(OnUpdateViewInternal());
			}
			else
			{
				Lg.d("アニメーション実行中");
			}
		}

		private void OnUpdateViewOnly()
		{
			StartCoroutine(OnUpdateScrollView());
		}

		/// <summary>
		/// スクロールビューのみ更新
		/// </summary>
		/// <returns></returns>
		private IEnumerator OnUpdateScrollView()
		{
			yield return FetchInfoInternal(_circleMembersModel._CircleMembersViewType);
			_circleMembersModel.UpdateInfoList();
			searchButton.gameObject.SetActive(_circleMembersModel._CircleMembersViewType == CircleMembersViewType.Invite);
		}

		/// <summary>
		/// 表示を更新
		/// </summary>
		/// <returns></returns>
		private IEnumerator OnUpdateViewInternal()
		{
			// The flag is set before the first yield and cleared after the slide-in finishes,
			// marking the whole sequence as running.
			_circleMembersModel.setAnimationFlg(true);
			_circleMembersModel.OnUpdateMenu();
			yield return StartCoroutine(SlideOutAnimation());
			yield return StartCoroutine(OnUpdateScrollView());

			// Members uses the member scroll; Invite, Invited and Approval share the non-member
			// scroll.
			if (_circleMembersModel._CircleMembersViewType == CircleMembersViewType.Members)
			{
				yield return _circleMembersScrollView.UpdateContents().ToYieldInstruction();
				yield return StartCoroutine(_circleMemberListSlideAnimationManager.slideIn());
			}
			else
			{
				yield return _notAffiliationMembersScrollView.UpdateContents().ToYieldInstruction();
				yield return StartCoroutine(_notAffiliationMemberListSlideAnimationManager.slideIn());
			}
			_circleMembersModel.setAnimationFlg(false);
		}

		private IEnumerator SlideOutAnimation()
		{
			// Both slide-outs start before either is awaited, so they run in parallel and the wait
			// lasts as long as the slower one.
			Coroutine notAffiliationListOut =
				StartCoroutine(_notAffiliationMemberListSlideAnimationManager.slideOut());
			Coroutine circleListOut = StartCoroutine(_circleMemberListSlideAnimationManager.slideOut());

			// スライドout
			yield return notAffiliationListOut;
			yield return circleListOut;
		}

		private IEnumerator FetchInfoInternal(CircleMembersViewType type)
		{
			// A type outside these four cases fetches nothing and the coroutine ends at once.
			switch (type)
			{
				case CircleMembersViewType.Members:
					yield return _circleMembersModel.FetchMemberList().ToYieldInstruction();
					break;

				case CircleMembersViewType.Invite:
					yield return _circleMembersModel.FetchInviteList().ToYieldInstruction();
					break;

				case CircleMembersViewType.Invited:
					yield return _circleMembersModel.FetchCircleInvitedList().ToYieldInstruction();
					break;

				case CircleMembersViewType.Approval:
					yield return _circleMembersModel.FetchApplyingMemberList().ToYieldInstruction();
					break;
			}
		}
	}
}
