/*
 * Runs the friend menu scene. On open it requests the friend list and then the notice list, turns
 * the friend list into a FriendListModel, and stores it in the shared cache under
 * "All_Friend_List". It then builds four menu buttons whose badges come from the notice list. Each
 * button carries a scene name and the "changeScene" action, so a tap pushes that scene. The
 * sub-list scenes read the cached model instead of fetching again, and delCacheFriendData lets
 * them drop it when they close.
 */
using JsonFx.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using UniRx;

namespace Torrenia.Fc.FriendList
{
    public class Friend : MonoBehaviourBase
    {
        [SerializeField]
        private CreateNodeList _objCreateList;
        [SerializeField]
        private Navigation _objNavigation;
        [SerializeField]
        private SlideItem _objSlideItem;
        [SerializeField]
        private GameObject _objFriend;
        [SerializeField]
        private Text _friendText;

        /// <summary>
        /// Model built from the friend list response; this same instance is the one placed in the
        /// cache for the sub-list scenes.
        /// </summary>
        private FriendListModel _model;

        public override IEnumerator openScene()
        {
            // Filled by the callback, and still null if the callback never ran; it is passed to
            // FetchFriendInfo as received.
            ApiResult apiresult = null;
            yield return StartCoroutine(
                SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
                    Api.Url.GET_FRIEND_LIST,
                    ((ApiResult resutl) =>
                    {
                        apiresult = resutl;
                    })
                )
            );

            // The notice list result supplies the badge counts used when the menu buttons are
            // built below.
            ApiResult getNoticeListCallback = null;

            yield return StartCoroutine(
                 SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
                     Api.Url.GET_NOTICE_LIST,
                    (ApiResult result) =>
                    {
                        getNoticeListCallback = result;
                    }
                )
           );
            _model = new FriendListModel();
            yield return StartCoroutine(_model.FetchFriendInfo(apiresult));
            // Must be stored before any sub-list scene opens, because FriendApplyingList and
            // FriendApprovalWaitList read this key and cast it back to FriendListModel.
            Cache.getInstance().set("All_Friend_List", _model);
            SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true ,true);
            // The buttons are built after the main menu slide-in starts, and they use the notice
            // list result, not the friend list.
            _objCreateList.create(createFriendMenuNodeInfoList(getNoticeListCallback));
            yield return true;
        }

        /// <summary>
        /// Removes the cached model so the next openScene rebuilds it from a fresh request;
        /// FriendApplyingList calls this when it closes.
        /// </summary>
        public static void delCacheFriendData() { Cache.getInstance().remove("All_Friend_List"); }

        public override IEnumerator openAnimation()
        {
            _objNavigation.animetionInSide(true);
            _objSlideItem.animetionInSide();
            yield return true;
        }

        /// <summary>
        /// Clears the shared thumbnail sprites, starts both slide-outs, and waits for the number of
        /// seconds the navigation slide-out returns.
        /// </summary>
        public override IEnumerator closeScene(SceneManager.Scenes nextScene)
        {
            CommonObject.Instance._ThumbnailSpriteManager.clear();
            _objSlideItem.animetionOutSide();
            yield return new WaitForSeconds(_objNavigation.animetionOutSide());
        }
        /// <summary>
        /// Button callback registered in the node list. The sender must be a CreateFriendButton,
        /// whose _nextScene is pushed; with any other sender the cast yields null and the field
        /// access throws.
        /// </summary>
        private void changeScene(object self)
        {
            CreateFriendButton s = self as CreateFriendButton;
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(s._nextScene);
        }

        /// <summary>
        /// Describes the four menu buttons as dictionaries and turns each one into a
        /// CreateFriendButtonModel. It packs them as data nodes of a single NodeInfo that uses the
        /// friend button view prefab, and adds the changeScene callback.
        /// </summary>
        private NodeInfoList createFriendMenuNodeInfoList(ApiResult apiResult)
        {
            var ret = new NodeInfoList();

            //アクションを登録
            var actions = new List<string> { "changeScene" };

            //フレンドメニュー発行
            var jsonList = new List<Dictionary<string, object>>()
            {
                new Dictionary<string, object>()
                {
                    {
                        DefsJsonKey.FriendListNode.IMAGE,
                        "none"
                    },
                    {
                        DefsJsonKey.createList.CHANGE_SCENE_TYPE,
                        SceneManager.Scenes.FriendList.ToString()
                    },
                    {
                        DefsJsonKey.FriendListNode.TEXT,
                        "フレンドリスト"
                        
                    },
                    {
                        // The action name matches the callback added to _actionList at the end,
                        // and all four buttons share this same list instance.
                        DefsJsonKey.Common.ACTION,
                        actions
                    },
                      {
                        // Badge count read from the notice list under NEWFRIEND_COUNT. The
                        // approval wait button reads APPROVE_COUNT, while the applying list and
                        // search buttons are fixed at 0.
                        DefsJsonKey.Common.FRIEND_TEXT,
                        JsonObject.GetIntegerForKey(apiResult._data,DefsJsonKey.NoticeBadge.NEWFRIEND_COUNT)
                    },
                },
                new Dictionary<string, object>()
                {
                    {
                        DefsJsonKey.FriendListNode.IMAGE,
                        "none"
                    },
                    {
                        DefsJsonKey.createList.CHANGE_SCENE_TYPE,
                        SceneManager.Scenes.FriendApplyingList.ToString()
                    },
                    {
                        DefsJsonKey.FriendListNode.TEXT,
                        "申請中リスト"
                    },
                    {
                        DefsJsonKey.Common.ACTION,
                        actions
                    },
                    {
                        DefsJsonKey.Common.FRIEND_TEXT,
                        0
                    },

                },
                new Dictionary<string, object>()
                {
                    {
                        DefsJsonKey.FriendListNode.IMAGE,
                        "none"
                    },
                    {
                        DefsJsonKey.createList.CHANGE_SCENE_TYPE,
                        SceneManager.Scenes.FriendApprovalWaitList.ToString()
                    },
                    {
                        DefsJsonKey.FriendListNode.TEXT,
                        "承認待ちリスト"
                    },
                    {
                        DefsJsonKey.Common.ACTION,
                        actions
                    },
                    {
                        DefsJsonKey.Common.FRIEND_TEXT,
                        JsonObject.GetIntegerForKey(apiResult._data,DefsJsonKey.NoticeBadge.APPROVE_COUNT)
                    },
                },
                new Dictionary<string, object>()
                {
                    {
                        DefsJsonKey.FriendListNode.IMAGE,
                        "none"
                    },
                    {
                        DefsJsonKey.createList.CHANGE_SCENE_TYPE,
                        SceneManager.Scenes.UserSearch.ToString()
                    },
                    {
                        DefsJsonKey.FriendListNode.TEXT,
                        "フレンド検索"
                    },
                    {
                        DefsJsonKey.Common.ACTION,
                        actions
                    },
                    {
                        DefsJsonKey.Common.FRIEND_TEXT,
                        0
                    },
                },
            };


            //NodeInfoリストを作成
            var nodeInfo = new NodeInfo();
            //ViewNodeのプレハブパスをViewNodeに設定
            nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.FRIEND_BUTTON_VIEW;

            //NodeInfoのクラス(model)に取得したデータをInputしていく
            foreach (var jsonObj in jsonList)
            {
                // Data nodes keep the order of jsonList: friend list, applying list, approval wait
                // list, then search.
                CreateFriendButtonModel model = new CreateFriendButtonModel();
                model.DeSerialize(jsonObj);
                //.DataNodeのプレハブパスをFriendModelのプレハブパスに設定
                var dataNode = new NodeInfo.NodeData();
                dataNode._prfabName = DefsClient.NodeDataPrefabPaths.FRIEND_BUTTON;
                dataNode._data = model;

                nodeInfo._nodeDataList.Add(dataNode);
            }

            //作ったNodeInfoリストを返り値のリストに登録
            ret._nodeInfoList.Add(nodeInfo);

            //ボタンから呼ばれるコールバックの処理内容を登録
            ret._actionList.Add(new UnityAction<System.Object>(changeScene));

            //最終的なリストを返す
            return ret;
        }
    }
}
