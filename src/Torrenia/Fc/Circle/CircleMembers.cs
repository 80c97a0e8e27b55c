/*
 * Drives the circle member screen's lifecycle for the scene manager. openScene loads circle and
 * member data through CircleMembersModel and wires the view and popups to it. openAnimation either
 * slides the list in or, for an expelled user, shows a popup leading home, and closeScene animates
 * out and frees thumbnails. The expulsion check reads the cached circle status in both openScene
 * and openAnimation, and openScene stops before building the model in that case.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using Torrenia.Fc.Thumbnail;

namespace Torrenia.Fc.Circle
{
	 /// <summary>
	 /// GetComponent in openScene relies on this attribute keeping a ThumbnailSpriteCache on the
	 /// same object.
	 /// </summary>
	 [RequireComponent(typeof(ThumbnailSpriteCache))]
		public class CircleMembers : MonoBehaviourBase
		{
			 [SerializeField]
			 private SlideItem _objSlideItem; 
				
			 [SerializeField] 
			 private CircleMembersView _circleMembersView; 
			 
			 [SerializeField]
			 private ConfirmationUserPopUp _confirmationUserPopUp;
			  
			 [SerializeField]
			 private ConfirmationExecutionPopup _confirmationExecutionPopup;
			 [SerializeField]
			 private SelectPositionPopup selectPositionPopup;
			 [SerializeField]
			 private ConfirmationPositionPopup confirmationPositionPopup;
			 
			 [SerializeField]
			 private MemberSearchPopup memberSearchPopup;
			 
			 private ThumbnailSpriteCache _thumbnailSpriteCache; 
			 private CircleMembersModel _circleMembersModel; 
           
			 [SerializeField]
			 private Torrenia.Fc.Test.Card.CardSort.CardSortType _tmp = Torrenia.Fc.Test.Card.CardSort.CardSortType.UserCardId; 
			 
				public ThumbnailSpriteCache _ThumbnailSpriteCache
				{
					get
					{
						 return _thumbnailSpriteCache;
					}
				}
				
				public CircleMembersModel _CircleMembersModel
				{
					get
					{
					 return _circleMembersModel;
					}
				}
				
			 public override IEnumerator openScene()
			 {
			 	 _confirmationExecutionPopup.initialize();
			 	 
			 	 SceneManager.Instance._ObjMainMenu.slideIn(false, true);
                 
                 //サークル情報を取得（キャッシュを取っていない場合はリクエストしに行く）
				 yield return CircleInformationCache.FetchCircleInformation().ToYieldInstruction();

				 // Returning early leaves the thumbnail cache and model null. openAnimation then
				 // handles the expelled state, and closeScene checks for the missing cache.
				 if (CircleInformationCache.getCacheCircleInformationStatus() == CircleInformationCache.CircleStatus.Expulsion) {
					 yield break;
				 }

				 _thumbnailSpriteCache = gameObject.GetComponent<ThumbnailSpriteCache>(); 
			     _thumbnailSpriteCache.initialize();
			     
			 	 _circleMembersModel = new CircleMembersModel(_thumbnailSpriteCache); 
			 	
			 	 // The model's data is fetched in sequence, user info and then the member list.
			 	 // The view and the position and search popups are initialized only after both
			 	 // have completed.
			 	 yield return _circleMembersModel.FetchUserInfo().ToYieldInstruction();
			 	 
			 	 _confirmationExecutionPopup.initialize();
			 	 
			 	 _circleMembersModel.OnOpenConfirmationExecutionPopupAsObservable().Subscribe(_ => _confirmationExecutionPopup.open(_)).AddTo(this);
			 	 
			 	 _confirmationUserPopUp.initialize(_circleMembersModel);
			 	 
			 	 yield return _circleMembersModel.FetchMemberList().ToYieldInstruction();
			 	 
			 	 yield return StartCoroutine(_circleMembersView.initialize(_circleMembersModel));
			 	 
			 	 selectPositionPopup.Initialize(_circleMembersModel);
			 	 confirmationPositionPopup.Initialize(_circleMembersModel);
			 	 memberSearchPopup.Initialize(_circleMembersModel);
			 }
			 
			 public override IEnumerator closeScene(SceneManager.Scenes nextScene)
			 {
                 // Waits for as many seconds as the slide-out call returns before restoring the
                 // main menu.
                 yield return new WaitForSeconds(_objSlideItem.animetionOutSide());

				 SceneManager.Instance._ObjMainMenu.slideIn(true, true);
                 
			 	 //ここでサムネキャッシュ削除
			 	 if (_thumbnailSpriteCache != null)
			 	 {
			 	 	 _thumbnailSpriteCache.clear();
			 	 }
			 }
	
			 public override IEnumerator openAnimation()
			 {
				 // An expelled user gets the cached circle data cleared and an execution popup
				 // carrying Home as its scene, in place of the list's slide-in.
				 if (CircleInformationCache.getCacheCircleInformationStatus() == CircleInformationCache.CircleStatus.Expulsion)
				 {
					 CircleInformationCache.ClearCache();
					 ConfirmationExecutionPopupModel confirmationExecutionPopupModel = new ConfirmationExecutionPopupModel("サークルが解散されたか\nサークルから除名されました\nホームに移動します", SceneManager.Scenes.Home);
					 _confirmationExecutionPopup.open(confirmationExecutionPopupModel);
				 }
				 else
				 {
					 _objSlideItem.animetionInSide();
				 }

				 yield return true;
			 }
		}
}
