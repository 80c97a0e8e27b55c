/*
 * Shows the friend requests the user has sent. It reads the FriendListModel cached by the friend
 * menu scene, switches it to the Applying type and shows it in a scroll view. A cancel event from
 * the model stores the chosen friend and opens a confirmation popup. The popup's OK button sends
 * DEL_FRIEND_REQUEST for that friend; the list is then fetched again and the scroll items are
 * rebuilt. Closing the scene drops the cached model.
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
	public class FriendApplyingList : MonoBehaviourBase
	{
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


        public override IEnumerator openScene()
		{

            _objSlideItemList.animetionInSide();
            // Requires the friend menu to have cached the model first; if the key is absent the
            // cast gives null and the next line throws.
            _model = (FriendListModel)(Cache.getInstance().get( "All_Friend_List" ));
            _model._type = FriendInfo.FriendListType.Applying;
			_FriendPossessionText.text = "申請中人数：" + _model.GetFriendInfoList().Length;

			yield return _friendScrollView.Initialize( _model ).ToYieldInstruction();

			// Each cancel event carries the FriendInfo to withdraw and is routed through
			// openDialog.
			_model.CanselApplyingAsObservable().Subscribe( a => openDialog(a) );
			initializationPopup();

            _objSlideItem.animetionInSide();

            // Waits one frame and then until the slide-in stops playing, and only then calls
            // changeFlg on the scroll view.
            yield return null;
            while (_objSlideItem._isPlayAnimation)
            {
                yield return null;
            }
            _friendScrollView.changeFlg();
        }
		public override IEnumerator closeScene(SceneManager.Scenes nextScene)
		{
            // Dropping the cache means the friend menu requests the list again the next time it
            // opens.
            Friend.delCacheFriendData();
            yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
		}

		/// <summary>
		/// Registers the Confirmation popup: Cancel only closes it, and OK runs openResultPopup,
		/// which starts resultApi.
		/// </summary>
		private void initializationPopup()
		{
			_objPopup.createPopupViewPrefab( DefsClient.PopupPrefabPaths.VIEW_SMALL );

			List<PopupButtonModel> modelList = new List<PopupButtonModel>()
			{
				new PopupButtonModel( DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion ),
				new PopupButtonModel( DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON, openResultPopup ),
			};
			_objPopup.setPopupButtonData(PopupManager.PopupKey.Confirmation, "フレンド申請取り消し確認", modelList);
		}

		/// <summary>
		/// _selectFriend must be set before the popup opens, because resultApi reads its _Mid when
		/// OK is pressed.
		/// </summary>
		public void openDialog(FriendInfo info)
		{
			_selectFriend = info;
			StartCoroutine(_objPopup.openAnimetion( PopupManager.PopupKey.Confirmation, textConfirmation()));
		}
		private void openResultPopup()
		{
			StartCoroutine(resultApi());
		}

		private IEnumerator resultApi()
		{
			// to_mid is the member id of the friend whose request is being withdrawn.
			Dictionary<string, object> param = new Dictionary<string, object>()
	        {
	            { "to_mid", _selectFriend._Mid },
	        };
            ApiResult apiresult = null;
            yield return StartCoroutine(
                SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
                    Api.Url.DEL_FRIEND_REQUEST,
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



            yield return StartCoroutine(
                SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
                    Api.Url.GET_FRIEND_LIST,
                    ((ApiResult resutl) =>
                    {
                        apiresult = resutl;
                    })
                )
            );

            // ReViewList issues its own list request and refills the model before the popup closes
            // and the count text is updated.
            yield return StartCoroutine(ReViewList());
            _objPopup.closeAnimetion();
            _FriendPossessionText.text = "申請人数：" + _model.GetFriendInfoList().Length;
            yield return true;
        }
        /// <summary>
        /// Slides the list out and destroys every existing FriendScrollItemView. It then requests
        /// the friend list again, hands it to the model and reinitialises the scroll view. Finally
        /// it waits for the slide-out to finish before sliding the list back in.
        /// </summary>
        public IEnumerator ReViewList()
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

		private string createConfirmationText()
		{
			return "「" + _selectFriend._Name + "」\nさんへの申請を取り消しますか？";
		}

		private NodeInfoList textConfirmation()
		{
			var ret = new NodeInfoList();
			// Example: for the name "A" the text splits at its line feed into "「A」" and
			// "さんへの申請を取り消しますか？"; with the leading blank entry, the popup gets three centred text
			// rows.
			var splitStr = Common.StringRelation.splitLineFeedCode(createConfirmationText());
			//テキストを作成
			List<string> strings = new List<string>() { string.Empty };
			foreach(var s in splitStr)
				strings.Add(s);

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

			//NodeInfoリストを作成 TextBoxのNodeを一つの行とする
			var nodeInfo = new NodeInfo();
			//ViewNodeのプレハブパスをViewNodeに設定
			nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;

			//NodeInfoのクラス(model)に取得したデータをInputしていく
			foreach (var jsonObj in dataList)
			{
				//JsonObjからCreateTextModelを作成
				CreateTextModel model = new CreateTextModel();
				model.DeSerialize(jsonObj);
				//.DataNodeのプレハブパスをTextModelのプレハブパスに設定
				var dataNode = new NodeInfo.NodeData();
				dataNode._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
				//CreateTextModelを設定
				dataNode._data = model;
				nodeInfo._nodeDataList.Add(dataNode);
			}

			//作ったNodeInfoリストを返り値のリストに登録
			ret._nodeInfoList.Add(nodeInfo);
			//終了
			return ret;
		}
	}
}
