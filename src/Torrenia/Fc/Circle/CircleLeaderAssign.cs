/*
 * Drives the circle leader assignment screen with the same entry pattern as the circle home
 * screen. It refetches the circle status and stops on expulsion. Otherwise it builds the members
 * model with this object's thumbnail sprite cache, wires the popups and loads the member list into
 * the members view. openAnimation shows the expulsion popup or slides the screen in, and
 * closeScene clears the sprite cache after sliding out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UniRx;
using Torrenia.Fc.Thumbnail;
using Torrenia.Fc.Test.Card;

namespace Torrenia.Fc.Circle
{
	public class CircleLeaderAssign : MonoBehaviourBase 
	{
		[SerializeField]
		private SlideItem objSlideItem;

		[SerializeField]
		private CircleMembersView circleMembersView;

		[SerializeField]
		private ConfirmationExecutionPopup confirmationExecutionPopup;

		[SerializeField]
		private ConfirmationUserPopUp confirmationUserPopup;

		private ThumbnailSpriteCache thumbnailSpriteCache;
		public ThumbnailSpriteCache ThumbnailSpriteCache
		{
			get
			{
				return thumbnailSpriteCache;
			}
		}
		private CircleMembersModel circleMembersModel;
		public CircleMembersModel CircleMembersModel
		{
			get
			{
				return circleMembersModel;
			}
		}
		[SerializeField]
		Test.Card.CardSort.CardSortType tmp = Test.Card.CardSort.CardSortType.UserCardId;
		public override IEnumerator openScene()
		{
			confirmationExecutionPopup.initialize();
			SingletonMonoBehaviour<SceneManager>.Instance._ObjMainMenu.slideIn(false, true);

			yield return CircleInformationCache.FetchCircleInformation().ToYieldInstruction();
			if (CircleInformationCache.getCacheCircleInformationStatus() == CircleInformationCache.CircleStatus.Expulsion)
			{
				yield break;
			}

			// The sprite cache is a component on this same GameObject and is initialized here,
			// before the members model receives it.
			thumbnailSpriteCache = gameObject.GetComponent<ThumbnailSpriteCache>();
			thumbnailSpriteCache.initialize();

			circleMembersModel = new CircleMembersModel(thumbnailSpriteCache);
			yield return circleMembersModel.FetchUserInfo().ToYieldInstruction();

			// エラーポップアップの初期化および通知依頼
			confirmationExecutionPopup.initialize();
			// Popup requests from the model open the confirmation popup; AddTo ties the
			// subscription to this component's lifetime.
			circleMembersModel.OnOpenConfirmationExecutionPopupAsObservable()
				.Subscribe(confirmationExecutionPopup.open)
				.AddTo(this);

			// The user popup gets the model before the member list is fetched, and the members
			// view is set up last, after the list arrives.
			confirmationUserPopup.initialize(circleMembersModel);
			yield return circleMembersModel.FetchMemberList().ToYieldInstruction();
			yield return StartCoroutine(circleMembersView.initialize(circleMembersModel));
		}

		public override IEnumerator closeScene(SceneManager.Scenes nextScene)
		{
			yield return new WaitForSeconds(objSlideItem.animetionOutSide());
			SingletonMonoBehaviour<SceneManager>.Instance._ObjMainMenu.slideIn(true, true);

			// If openScene stopped early, thumbnailSpriteCache was never assigned and this call
			// is skipped.
			if (thumbnailSpriteCache != null)
				thumbnailSpriteCache.clear();
		}

		public override IEnumerator openAnimation()
		{
			if (CircleInformationCache.getCacheCircleInformationStatus() == CircleInformationCache.CircleStatus.Expulsion)
			{
				CircleInformationCache.ClearCache();
				// Clears the cached details but leaves the Expulsion status, and the popup leads
				// to the Home scene.
				var model = new ConfirmationExecutionPopupModel("サークルが解散されたか\nサークルから除名されました\nホームに移動します", SceneManager.Scenes.Home);
				confirmationExecutionPopup.open(model);
			}
			else
			{
				objSlideItem.animetionInSide();
			}
			yield return true;
		}
	}
}
