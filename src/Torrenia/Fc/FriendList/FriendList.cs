/*
 * Runs the friend list scene. On open it takes the cached FriendListModel, fetches user info to
 * show the friend count against the maximum, fills the scroll view and subscribes to the model's
 * delete events. A delete opens a confirmation popup, and its OK button sends DEL_FRIEND. On
 * success ReViewList refetches and rebuilds the list before the result popup opens and the count
 * text updates. _selectFriend carries the chosen friend from the confirmation to the API call, and
 * friendMax carries the maximum from openScene to later count updates.
 */
using Extensions;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine.UI;
namespace Torrenia.Fc.FriendList
{
	public class FriendList : MonoBehaviourBase
	{
		[SerializeField]
		private FriendScrollView
			_friendScrollView;

		[SerializeField]
		private PopupManager
			_objPopup;

		[SerializeField]
		private SlideItem
			_objSlideItem, _objSlideItemList;

		[SerializeField]
		private Text
			_FriendPossessionText;

		/// <summary>
		/// Kept as the string read from user info in openScene and reused when the count is redrawn
		/// after a deletion.
		/// </summary>
		private string
			friendMax;
			

		/// <summary>
		/// Set when the delete confirmation opens; read later by the name text and by the
		/// DEL_FRIEND parameter.
		/// </summary>
		private FriendInfo
			_selectFriend;

		// モデル
		private FriendListModel _model;


		public override IEnumerator openScene()
		{
			_objSlideItemList.animetionInSide ();
			// The model must already be cached under "All_Friend_List". Forcing _type to List
			// makes GetFriendInfoList return the friends array rather than the applying or pending
			// lists.
			_model = ( FriendListModel ) Cache.getInstance ().get ( "All_Friend_List" );
			_model._type = FriendInfo.FriendListType.List;
			yield return StartCoroutine ( ApiManager.Instance.requestApi ( Api.Url.GET_USER_INFO, result =>  
			                                                              {
				var userJsonObj = JsonObject.GetJsonDicForKey ( result._data , DefsJsonKey.UserInfo.USER_INFO_KEY );
				friendMax = JsonObject.GetStringForKey ( userJsonObj , DefsJsonKey.UserInfo.FRIEND_MAX ).ToString (); 
				// With 12 friends and a maximum of "50", this shows "12/50".
				_FriendPossessionText.text = _model.GetFriendInfoList().Length + "/" + friendMax;
			} ) );
			yield return _friendScrollView.Initialize ( _model ).ToYieldInstruction ( );

			// Each Delete raised on the model opens the release confirmation for that FriendInfo.
			_model.DeleteAsObservable ( ).Subscribe ( a => openFriendReleaseConfirmationDialog ( a ) );

			initializationPopup ( );

			_objSlideItem.animetionInSide ( );
			// One frame passes before the animation flag is polled, and changeFlg runs only once
			// the slide-in has finished.
			yield return null;
			while ( _objSlideItem._isPlayAnimation )
			{
				yield return null;
			}
			_friendScrollView.changeFlg ( );
		}

		public override IEnumerator closeScene ( SceneManager.Scenes nextScene )
		{
			ApiResult apiresult = null;
			yield return StartCoroutine ( ApiManager.Instance.requestApi ( Api.Url.DEL_NEW_FLG, resutl =>
			{
				apiresult = resutl;
			} ) );
			// A failed request ends the close here; otherwise the cached friend data is cleared
			// and the scene slides out.
			if ( apiresult._apiStatus != ApiResult.STATUS.OK )
			{
				yield break;
			}
			Friend.delCacheFriendData ();
			yield return new WaitForSeconds ( _objSlideItem.animetionOutSide ( ) );
		}

		/// <summary>
		/// 同意・拒否確認のポップアップ
		/// </summary>
		private void initializationPopup ( )
		{
			// Creates the small popup view first, then registers a button set under each of the
			// two popup keys.
			_objPopup.createPopupViewPrefab ( DefsClient.PopupPrefabPaths.VIEW_SMALL );

			// Cancel only closes the popup; OK starts the delete request.
			List< PopupButtonModel > button1 = new List< PopupButtonModel > ( )
			{
				new PopupButtonModel ( DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion ),
				new PopupButtonModel ( DefsStr.PopupButtonText.OK    , DefsClient.CommonSpriteNames.BTN_ON , openFriendReleaseCompletionDialog )
			};

			List< PopupButtonModel > button2 = new List< PopupButtonModel > ( )
			{
				new PopupButtonModel ( DefsStr.PopupButtonText.CLOSE , DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion )
			};

			_objPopup.setPopupButtonData ( PopupManager.PopupKey.Confirmation, "フレンド解除確認"     , button1 );
			_objPopup.setPopupButtonData ( PopupManager.PopupKey.Result      , "フレンド解除完了"     , button2 );
		}
			
		/// <summary>
		/// 解除確認ダイアログを開く
		/// </summary>
		private void openFriendReleaseConfirmationDialog ( FriendInfo info )
		{
			_selectFriend = info;
			_objPopup.setTouchProtection ( true );
			// The confirmation text has a line feed after the name, so textConfirmation splits it
			// into separate centered lines.
			StartCoroutine ( _objPopup.openAnimetion ( PopupManager.PopupKey.Confirmation, textConfirmation ( createNameConfirmationText ( ) ) ) );
		}

		/// <summary>
		/// 解除確認ダイアログのテキスト作成
		/// </summary>
		private string createNameConfirmationText ( )
		{
			return  "「" + _selectFriend._Name + "」\n" + "との" + DefsStr.ConceptName.FRIEND + "を解除しますか？";
		}
		/// <summary>
		/// フレンド解除完了ダイアログのテキスト作成
		/// </summary>
		private string createReleaseCompletionText ( )
		{
			return DefsStr.ConceptName.FRIEND + "を解除しました";
		}

		/// <summary>
		/// 解除完了ダイアログを開く
		/// </summary>
		private void openFriendReleaseCompletionDialog ( )
		{
			StartCoroutine ( openFriendReleaseCompletionDialogApi  ( ) );
		}

		/// <summary>
		/// 解除完了ダイアログを開く行うAPI
		/// </summary>
		private IEnumerator openFriendReleaseCompletionDialogApi ( )
		{
			// The server is told which friend to remove by that friend's Mid under "to_mid".
			var param = new Dictionary<string, object> ()
			{
				{ "to_mid"          ,  _selectFriend._Mid },
			};

			ApiResult apiresult = null;

			yield return StartCoroutine ( ApiManager.Instance.requestApi ( Api.Url.DEL_FRIEND, resutl =>
			{
				apiresult = resutl;
			} , param ) );
			// When the status is not OK, the popup closes and the list is left as it was.
			if ( apiresult._apiStatus != ApiResult.STATUS.OK )
			{
				_objPopup.closeAnimetion ( );
				yield break;
			}

			_objPopup.setTouchProtection ( true );
			// The list is reloaded before the result popup opens, so the count written afterwards
			// comes from the refetched data.
			yield return StartCoroutine ( ReViewList ( ) );
			yield return StartCoroutine ( _objPopup.openAnimetion ( PopupManager.PopupKey.Result, textConfirmation ( createReleaseCompletionText ( ) ) ) );

			_FriendPossessionText.text = _model.GetFriendInfoList().Length + "/" + friendMax;
		}
		/// <summary>
		/// 再読み込みを行う
		/// </summary>
		public IEnumerator ReViewList ( )
		{
			// Slides the list out and destroys every FriendScrollItemView child, so Initialize
			// rebuilds the rows from nothing.
			_objSlideItemList.animetionOutSide ();
		
			var list = _friendScrollView.GetComponentsInChildren<FriendScrollItemView> ();
			list.ForEach ( f => UnityEngine.Object.Destroy ( f.gameObject ) );

			ApiResult apiresultGetList = null;

			// リスト一覧
			yield return StartCoroutine ( ApiManager.Instance.requestApi ( Api.Url.GET_FRIEND_LIST, resutl =>
			{
				apiresultGetList = resutl;
			} ) );
			// This coroutine is started but not awaited. It fills all three arrays before its only
			// yield, so the model is already updated when Initialize runs on the next line.
			StartCoroutine ( _model.FetchFriendInfo ( apiresultGetList ) );
			yield return _friendScrollView.Initialize ( _model ).ToYieldInstruction ( );

			_friendScrollView.changeFlg ( );

			// Waits for the slide-out to finish before sliding the list back in.
			while ( _objSlideItemList._isPlayAnimation )
			{
				yield return null;
			}
			_objSlideItemList.animetionInSideAgain ();
		}


		public NodeInfoList textConfirmation ( string  text = "" )
		{
			NodeInfoList result = new NodeInfoList ();

			// A leading empty line comes first, then one centered default-size text node for each
			// piece of the split text. If the split yields "A" and "B", the nodes are "", "A" and
			// "B", all in a single NodeInfo.
			var insertAry = Common.StringRelation.splitLineFeedCode (text);

			List<string> divTextlist = new List<string>();
				divTextlist.Add ( string.Empty );
				insertAry.ForEach( s=> divTextlist.Add ( s ));

			var position = new List<Dictionary<string, object>> ();
			foreach ( var textInfo in divTextlist )
			{
				var text1 = new Dictionary<string, object> ()
				{
					{ "alignment"   ,  Defs.ALIGNMENT_CENTER},
					{ "fontSize"    ,  Defs.DEFAULT_FONT_SIZE },
					{ "text"        ,  textInfo },
				};
				position.Add ( text1 );
			}

			NodeInfo info = new NodeInfo ();
			info._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;
			foreach ( var pos in position )
			{
				CreateTextModel model = new CreateTextModel ( );
				model.DeSerialize ( pos );

				var nodeData = new NodeInfo.NodeData();
				nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
				nodeData._data = model;
				info._nodeDataList.Add ( nodeData );
			}
			result._nodeInfoList.Add ( info );
			return result;
		}

	}
}
