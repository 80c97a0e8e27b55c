/*
 * Shows friend requests that are waiting for the user's answer. It reads the cached
 * FriendListModel, switches it to ApprovalPending and shows it in a scroll view. Approve and deny
 * events from the model store the chosen friend and open matching confirmation popups. Confirming
 * approve, deny or deny-all sends EXE_FRIEND_APPROVAL with the friend's mid and the choice.
 * Afterwards it refetches the list, rebuilds the scroll items, shows a completion popup for
 * denials and refreshes the count text.
 */
using JsonFx.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;
using Extensions;

namespace Torrenia.Fc.FriendList
{
	public class FriendApprovalWaitList : MonoBehaviourBase {

	    [SerializeField]
	    private FriendScrollView _friendScrollView;
		[SerializeField]
		private PopupManager _objPopup;
		[SerializeField]
		private SlideItem _objSlideItem;
		[SerializeField]
		private SlideItem _objSlideItemList;
		[SerializeField]
		private Text _FriendPossessionText;

		private FriendInfo _selectFriend;
		private FriendListModel _model;

		/// <summary>
		/// Member order matters: openSelectPopupApi sends (int)accept, so Approval is 0, Denial is
		/// 1 and AllDenial is 2.
		/// </summary>
		private enum SelectType
		{
		    Approval,
		    Denial,
		    AllDenial,

		}

		public override IEnumerator openScene()
	    {

			_objSlideItemList.animetionInSide();
            // Depends on the friend menu having cached "All_Friend_List"; without it the cast
            // yields null and the next line throws.
            _model = (FriendListModel)(Cache.getInstance().get( "All_Friend_List" ));
			_model._type = FriendInfo.FriendListType.ApprovalPending;
            _FriendPossessionText.text = "承認待ち人数：" + _model.GetFriendInfoList().Length;
			yield return _friendScrollView.Initialize( _model ).ToYieldInstruction();
			// Both subscriptions pass the tapped FriendInfo, which the popup openers store in
			// _selectFriend.
			_model.FriendDenialAsObservable().Subscribe( 	a => openDenialConfirmationPopup(a));
			_model.ApprovalAsObservable().Subscribe(	a => openApprovalConfirmationPopup(a));
			initializationPopup();
			_objSlideItem.animetionInSide();

            // Waits one frame and then until the slide-in finishes before calling changeFlg.
            yield return null;
            while (_objSlideItem._isPlayAnimation)
            {
                yield return null;
            }
            _friendScrollView.changeFlg();
        }

		/// <summary>
		/// Waits as many seconds as the slide-out reports; the cached model is left in place.
		/// </summary>
		public override IEnumerator closeScene(SceneManager.Scenes nextScene)
	    {
            yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
	    }
		/// <summary>
		/// Registers five popups. The three confirmations have OK buttons that start
		/// openSelectPopupApi with Approval, Denial or AllDenial, and the two completion popups
		/// only close.
		/// </summary>
		private void initializationPopup()
		{
			_objPopup.createPopupViewPrefab( DefsClient.PopupPrefabPaths.VIEW_SMALL );

			List<PopupButtonModel> modelApprovalConfirmation = new List<PopupButtonModel>()
			{
				new PopupButtonModel( DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion ),
				new PopupButtonModel( DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, openApprovalCompletionPopup ),
			};
			List<PopupButtonModel> modelApprovalCompletion = new List<PopupButtonModel>()
			{
				new PopupButtonModel( DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion ),
			};
			List<PopupButtonModel> modelDeniedConfirmation = new List<PopupButtonModel>()
			{
				new PopupButtonModel( DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion ),
				new PopupButtonModel( DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, openDenialCompletionPopup ),
			};
			List<PopupButtonModel> modelAllDeniedConfirmation = new List<PopupButtonModel>()
			{
			    new PopupButtonModel( DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion ),
			    new PopupButtonModel( DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, openAllDenialCompletionPopup ),
			};
			List<PopupButtonModel> modelDeniedCompletion = new List<PopupButtonModel>()
			{
				new PopupButtonModel( DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion ),
			};

			_objPopup.setPopupButtonData(PopupManager.PopupKey.ApprovalConfirmation,	"承認確認", modelApprovalConfirmation);
			_objPopup.setPopupButtonData(PopupManager.PopupKey.ApprovalCompletion,	"承認完了", modelApprovalCompletion);
			_objPopup.setPopupButtonData(PopupManager.PopupKey.DeniedConfirmation,	"拒否確認", modelDeniedConfirmation);
	        _objPopup.setPopupButtonData(PopupManager.PopupKey.AllDeniedConfirmation, "一括拒否確認", modelAllDeniedConfirmation);
	        _objPopup.setPopupButtonData( PopupManager.PopupKey.DeniedCompletion,		"拒否完了", modelDeniedCompletion);
		}

	    /// <summary>
	    /// Opens the deny-all confirmation without setting _selectFriend, so the mid sent is
	    /// whatever openSelectPopupApi finds there.
	    /// </summary>
	    public void openAllDenialConfirmationPopup(){ StartCoroutine(_objPopup.openAnimetion(PopupManager.PopupKey.AllDeniedConfirmation, textData("フレンド申請を一括拒否をしますか？"))); }
		/// <summary>
		/// Each single-friend opener stores the friend before opening, since openSelectPopupApi
		/// reads it only after OK is pressed.
		/// </summary>
		public void openApprovalConfirmationPopup(FriendInfo info)
		{
			_selectFriend = info;
			StartCoroutine(_objPopup.openAnimetion( PopupManager.PopupKey.ApprovalConfirmation, textData("フレンド申請を承認しますか？")));
		}
	    public void openDenialConfirmationPopup(FriendInfo info)
	    {
			_selectFriend = info;
			StartCoroutine(_objPopup.openAnimetion( PopupManager.PopupKey.DeniedConfirmation, textData("フレンド申請を拒否しますか？")));
		}

	    private void openApprovalCompletionPopup() { StartCoroutine(openSelectPopupApi(SelectType.Approval)); }
		private void openDenialCompletionPopup()   { StartCoroutine(openSelectPopupApi(SelectType.Denial));  }
		private void openAllDenialCompletionPopup(){ StartCoroutine(openSelectPopupApi(SelectType.AllDenial)); }

		private IEnumerator openSelectPopupApi(SelectType accept)
		{
            // mid stays 0 while no friend has been selected.
            int mid = 0;
            if (_selectFriend != null)
            {
                mid = _selectFriend._Mid;
            }

			// Example: denying the friend with mid 123 sends to_mid 123 and accept 1.
			Dictionary<string, object> param = new Dictionary<string, object>()
      		{
          		{ "to_mid", mid },
						{ "accept" , (int)accept},
      		};

			//ポップアップを押させないようにする
			_objPopup.setTouchProtection( true );
            ApiResult apiresult = null;
            yield return StartCoroutine(
                SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
                    Api.Url.EXE_FRIEND_APPROVAL,
                    ((ApiResult resutl) => {
                        apiresult = resutl;
                    }),
                    param
                )
            );

            // Any status other than SUCCESS closes the popup and ends here.
            if (apiresult._apiStatus != ApiResult.STATUS.OK)
            {
                _objPopup.closeAnimetion();
                yield break;
            }

            // On success the list is requested again and its result replaces apiresult, so the
            // later _isSuccess check reads this list request, not the approval call.
            yield return StartCoroutine(
                SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
                    Api.Url.GET_FRIEND_LIST,
                    ((ApiResult resutl) =>
                    {
                        apiresult = resutl;
                    })
                )
            );
                yield return StartCoroutine(ReViewList());



            // Approval closes the popup directly. Denial and AllDenial open the DeniedCompletion
            // popup, but only when that list request reported success.
            if (accept == SelectType.Approval)
            {
                _objPopup.closeAnimetion();
            }
			else
			{
				if( apiresult._isSuccess )
				{
					yield return StartCoroutine(
						_objPopup.openAnimetion( PopupManager.PopupKey.DeniedCompletion, textData("フレンド承認の拒否をしました"))
					);
				}
			}
            // The count is refreshed after ReViewList has refilled the model.
            _FriendPossessionText.text = "承認待ち人数：" + _model.GetFriendInfoList().Length;
		}
        /// <summary>
        /// Slides the list out and destroys every FriendScrollItemView. It then requests the friend
        /// list again, passes it to the model and reinitialises the scroll view. Finally it waits
        /// for the slide-out to stop before sliding the list in again.
        /// </summary>
        public  IEnumerator ReViewList()
        {
            _objSlideItemList.animetionOutSide();

            FriendScrollItemView[] list = _friendScrollView.GetComponentsInChildren<FriendScrollItemView>();
            Extensions.EnumerableExtensions.ForEach(list, f =>
            {
                Destroy(f.gameObject);
            });

            ApiResult apiresultGetList = null;

            yield return StartCoroutine(
                SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
                    Api.Url.GET_FRIEND_LIST,
                    ((ApiResult resutl) =>
                    {
                        apiresultGetList = resutl;
                    })
                )
            );



            StartCoroutine(_model.FetchFriendInfo(apiresultGetList));
            yield return _friendScrollView.Initialize(_model).ToYieldInstruction();
            _friendScrollView.changeFlg();

            while (_objSlideItemList._isPlayAnimation)
            {
                yield return null;
            }
            _objSlideItemList.animetionInSideAgain();
        }
		/// <summary>
		/// Builds a popup body of two centred text rows, a blank row followed by the given text;
		/// with the default argument both rows are empty.
		/// </summary>
		public NodeInfoList textData(string text = "")
		{
			var ret = new NodeInfoList();

			//テキストを作成
			List<string> strings = new List<string>()
			{
				string.Empty,
				@text,
			};

			//ひとつひとつのデータを所定のデータに詰めていく
			Dictionary<string, object> param;
			var dataList = new List<Dictionary<string, object>>();
			foreach (var s in strings)
			{
				param = new Dictionary<string, object>()
				{
					{ "text" , s},
		            { "alignment" , Defs.ALIGNMENT_CENTER},
		            { "fontSize" , Defs.DEFAULT_FONT_SIZE},
				};
				dataList.Add(param);
			}

			//NodeInfoリストを作成
			var nodeInfo = new NodeInfo();
			//ViewNodeのプレハブパスをViewNodeに設定
			nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;

			//NodeInfoのクラス(model)に取得したデータをInputしていく
			foreach (var jsonObj in dataList)
			{
				CreateTextModel model = new CreateTextModel();
				model.DeSerialize(jsonObj);
				//.DataNodeのプレハブパスをTextModelのプレハブパスに設定
				var dataNode = new NodeInfo.NodeData();
				dataNode._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
				dataNode._data = model;

				nodeInfo._nodeDataList.Add(dataNode);
			}

			//作ったNodeInfoリストを返り値のリストに登録
			ret._nodeInfoList.Add(nodeInfo);
			return ret;
		}
	}
}
