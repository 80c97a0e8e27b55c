/*
 * Holds the chat state that the chat views share: the player's mid, owned stamp groups keyed by
 * group id, the message-list view-model, the selected stamp group and the pending outgoing
 * message. Each fetch wraps an API coroutine in an observable. The board fetch parses messages
 * against mid, loads the senders' card thumbnails and then raises the list's reload event with the
 * request's success flag. Outgoing messages are stored with a Text[d] or Stamp[d] prefix, which is
 * the form ChatMessageInfo parses back. Events raised before anyone has subscribed to the lazily
 * created subjects are dropped.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torrenia.Fc.Master;
using UniRx;

namespace Torrenia.Fc.Chat
{
    public partial class ChatFunctionModel
    {
        private ChatMessageScrollItemViewModel _chatMessageScrollItemViewModel;
        /// <summary>
        /// Filled by FetchStampInfo. When a group id appears twice, the later entry replaces the
        /// earlier one.
        /// </summary>
        private Dictionary<int, StampGroupInformation> _stampGroupInformation;

        private Subject<bool> _OnOpenStmapViewList;
        private Subject<int> _OnUpdateStmapViewList;
        private Subject<string> _OnSendMessage;

        private bool _isOpen;
        /// <summary>
        /// Set with its prefix by setMessageToText or setMessageToStamp. WriteBulletinBoardSystem
        /// reads it and writes it back with its line breaks turned into &lt;br&gt;.
        /// </summary>
        private string _sendMessage;
        /// <summary>
        /// Starts at 0 and changes only in updateStampViewList; getStampInformationList reads it.
        /// </summary>
        private int _selectStampGroupId;
        /// <summary>
        /// Stays 0 until FetchUserInfo finishes. The board fetch compares each message's mid with
        /// it to mark the player's own messages.
        /// </summary>
        private int _mid;

        private Torrenia.Fc.Circle.TorvatraCorrespondence torvatraObj;

        /// <summary>
        /// ユーザー情報取得
        /// </summary>
        /// <returns></returns>
        public IObservable<Unit> FetchUserInfo()
        {
            return Observable.FromCoroutine(FetchUserInfoApi);
        }

        private IEnumerator FetchUserInfoApi()
        {
            ApiResult resultAccessCheck = null;
            // The result is captured by the callback and read once the request coroutine has
            // ended.
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_INFO, (ApiResult result) => { resultAccessCheck = result; });

            // mid is read from the user_info object inside the response data.
            Dictionary<string, object> json = JsonObject.GetJsonDicForKey(resultAccessCheck._data, "user_info");
            _mid = JsonObject.GetIntegerForKey(json, "mid");
        }

        /// <summary>
        /// スタンプ取得
        /// </summary>
        /// <returns></returns>
        public IObservable<Unit> FetchStampInfo()
        {
            return Observable.FromCoroutine(FetchStampInfoInternal);
        }

        private IEnumerator FetchStampInfoInternal()
        {
            ApiResult callback = null;
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_STAMP_LIST, result => { callback = result; });

            // Each owned group is kept by its id and its bundle loaded, so its icon and stamps can be drawn.
            foreach (var json in JsonObject.GetListJsonDicForKey(callback._data, DefsJsonKey.StampGroup.STAMP_GROUP_LIST))
            {
                var info = new StampGroupInformation();
                info.Deserialize(json);
                _stampGroupInformation[info._GroupId] = info;
                // Bundles load one group at a time; the next group starts only after the previous
                // load has finished.
                yield return CommonObject.Instance._ChatAssetBundleManager.load(info._GroupId, info._AssetPath);
            }
        }

        /// <summary>
        /// 掲示板の取得
        /// </summary>
        /// <returns></returns>
        public IObservable<Unit> FetchBulletinBoardSystem()
        {
            return Observable.FromCoroutine(FetchBulletinBoardSystemApi);
        }

        private IEnumerator FetchBulletinBoardSystemApi()
        {
            ApiResult callback = null;
            // The circle id sent is the _GuildId of the cached circle info.
            Torrenia.Fc.Circle.CircleInformation circleInfo = Torrenia.Fc.Circle.CircleInformationCache.getCacheCircleInformation();

            Dictionary<string, object> param = new Dictionary<string, object>()
            {
                {DefsJsonKey.Circle.CIRCLE_ID, circleInfo._GuildId}
            };

            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.CIRCLE_BBS, result => { callback = result; }, param);
            // Messages are parsed first because the card id list is built from them. Reload is
            // raised only after the thumbnails have loaded, so the view can draw them.
            _chatMessageScrollItemViewModel.FetchChatMessageInfos(callback, _mid);

            var tmpList = _chatMessageScrollItemViewModel._ChatMessageInfoList.Select(arg => arg._CardId).ToList();
            // カードアイコンリスト取得
            yield return CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, tmpList, true);

            // The list has already been replaced either way; subscribers only receive _isSuccess.
            _chatMessageScrollItemViewModel.reloadMessage(callback._isSuccess);
        }


        /// <summary>
        /// 大掲示板の書き込みポスト
        /// </summary>
        /// <returns></returns>
        public IObservable<Unit> WriteBulletinBoardSystem()
        {
            return Observable.FromCoroutine(WriteBulletinBoardSystemApi);
        }

        private IEnumerator WriteBulletinBoardSystemApi()
        {
            ApiResult callback = null;
            Torrenia.Fc.Circle.CircleInformation circleInfo = Torrenia.Fc.Circle.CircleInformationCache.getCacheCircleInformation();
            // Every line-break form becomes <br>; for example "a\r\nb\nc" becomes "a<br>b<br>c".
            // CRLF is replaced first so that it does not become two tags. The result is also
            // stored back into _sendMessage.
            string tmpStr = _sendMessage = _sendMessage.Replace("\r\n", "<br>").Replace("\r", "<br>").Replace("\n", "<br>");

            // The posted message keeps its prefix and is URL-escaped; only the moderation step
            // below receives the text without the prefix.
            Dictionary<string, object> textDataParam = new Dictionary<string, object>()
            {
                {DefsJsonKey.Circle.CIRCLE_ID, circleInfo._GuildId},
                {DefsJsonKey.Circle.CHAT_MESSAGE, WWW.EscapeURL(tmpStr)}
            };

            // Removes as many leading characters as "Text[d]" is long, so "Text[d]hi" gives "hi".
            string sendString = tmpStr.Substring("Text[d]".Length);
            // The post goes through the text moderation first and carries the text id it gets there.
            yield return torvatraObj.SendTextDataToTorvatra(Torrenia.Fc.Circle.SendTextType.ChatText, sendString);
            // The text id is read only after the moderation coroutine has finished, and it is
            // added to this same post.
            textDataParam.Add(DefsJsonKey.Circle.CHAT_TEXT_ID, torvatraObj.torvatraModel.ChatTextId);

            // After the post, the board is fetched again inside the same coroutine, so the list
            // includes the new message.
            yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.CIRCLE_BBS, result => { callback = result; }, textDataParam);
            //送れた処理
            //掲示板の更新を行う
            yield return FetchBulletinBoardSystemApi();
        }

        public ChatMessageScrollItemViewModel _ChatMessageScrollItemViewModel
        {
            get { return _chatMessageScrollItemViewModel; }
        }

        public Dictionary<int, StampGroupInformation> _StampGroupInformation
        {
            get { return _stampGroupInformation; }
        }

        /// <summary>
        /// スタンプの情報をListにまとめて２つずつ返す
        /// </summary>
        /// <returns></returns>
        public StampInformationList[] getStampInformationList()
        {
            List<StampInformationList> tmp = new List<StampInformationList>();

            if (_stampGroupInformation.ContainsKey(_selectStampGroupId))
            {
                StampInformation[] stampInformations = _stampGroupInformation[_selectStampGroupId]._StampInformations;
                // count advances only inside the inner loop, which pairs the selected group's
                // stamps in order. An odd count leaves a last list of one: 5 stamps give [0,1],
                // [2,3], [4]. An unknown group id gives an empty array.
                for (int count = 0; stampInformations.Length > count;)
                {
                    List<StampInformation> array = new List<StampInformation>();
                    for (int i = 0; 2 > i; i++)
                    {
                        if (stampInformations.Length <= count)
                        {
                            break;
                        }

                        array.Add(stampInformations[count]);
                        count++;
                    }

                    StampInformationList a = new StampInformationList();
                    a.setStampInformations(array.ToArray());
                    tmp.Add(a);
                }
            }

            return tmp.ToArray();
        }

        public int Mid
        {
            get { return _mid; }
        }

        /// <summary>
        /// Must run before any fetch or lookup because it creates the dictionary and the list
        /// view-model. Calling it again drops the stamp groups and messages already fetched.
        /// </summary>
        public void initialize(Torrenia.Fc.Circle.TorvatraCorrespondence obj = null)
        {
            _chatMessageScrollItemViewModel = new ChatMessageScrollItemViewModel();
            _stampGroupInformation = new Dictionary<int, StampGroupInformation>();
            // obj defaults to null, but WriteBulletinBoardSystem uses it, so posting needs a
            // non-null object here.
            torvatraObj = obj;
        }

        public void openStampViewList()
        {
            if (_OnOpenStmapViewList != null)
            {
                // The open event always carries false.
                _OnOpenStmapViewList.OnNext(false);
            }
        }

        public void updateStampViewList(int groupId)
        {
            // The group is stored even when nothing is listening, so getStampInformationList uses
            // it later.
            _selectStampGroupId = groupId;
            if (_OnUpdateStmapViewList != null)
            {
                _OnUpdateStmapViewList.OnNext(_selectStampGroupId);
            }
        }

        public void setMessageToText(string str)
        {
            // Nothing is posted here; the message is only stored and announced.
            _sendMessage = "Text[d]" + str;
            if (_OnSendMessage != null)
            {
                _OnSendMessage.OnNext(_sendMessage);
            }
        }

        public void setMessageToStamp(int groupId, int stampId)
        {
            // For example, group 3 and stamp 12 give "Stamp[d]3-12", which ChatMessageInfo splits
            // on [d] and - back into the two ids.
            string stampKey = groupId + "-" + stampId;
            _sendMessage = "Stamp[d]" + stampKey;
            if (_OnSendMessage != null)
            {
                _OnSendMessage.OnNext(_sendMessage);
            }
        }

        public StampGroupInformation getSelectStampGroupInformation(int groupId)
        {
            if (_stampGroupInformation.ContainsKey(groupId))
            {
                return _stampGroupInformation[groupId];
            }

            return null;
        }

        public IObservable<bool> OnOpenStmapViewListAsObservable()
        {
            // The subject is created on first request and the same one is returned after that.
            return _OnOpenStmapViewList ?? (_OnOpenStmapViewList = new Subject<bool>());
        }

        public IObservable<int> OnUpdateStmapViewListAsObservable()
        {
            return _OnUpdateStmapViewList ?? (_OnUpdateStmapViewList = new Subject<int>());
        }

        public IObservable<string> OnSendMessageAsObservable()
        {
            return _OnSendMessage ?? (_OnSendMessage = new Subject<string>());
        }
    }
}
