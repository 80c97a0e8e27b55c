/*
 * Holds the board's parsed messages, sorted by message id, and a reload event for the list view.
 * FetchChatMessageInfos replaces the whole array from a board response. reloadMessage then tells
 * any subscribers whether the fetch succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Torrenia.Fc.Chat
{
    public class ChatMessageScrollItemViewModel
    {
        private ChatMessageInfo[] _chatMessageInfoList;

        Subject<bool> _onReloadMessage;

        public ChatMessageScrollItemViewModel()
        {
            // Starts as an empty array, so reading the list or count works before the first fetch;
            // _InfoCount is 0 then.
            _chatMessageInfoList = new List<ChatMessageInfo>().ToArray();
        }

        public ChatMessageInfo[] _ChatMessageInfoList
        {
            get { return _chatMessageInfoList; }
        }

        public Int32 _InfoCount
        {
            get { return _chatMessageInfoList.Length; }
        }

        public void FetchChatMessageInfos(ApiResult result, int mid)
        {
            List<Dictionary<string, object>> json = JsonObject.GetListJsonDicForKey(result._data, "bbs_data");
            List<ChatMessageInfo> info = new List<ChatMessageInfo>();

            foreach (Dictionary<string, object> tmp in json)
            {
                ChatMessageInfo dummy = new ChatMessageInfo(tmp, mid);
                // Messages whose parsed body is empty are left out, such as "Text[d]" with nothing
                // after it.
                if (string.IsNullOrEmpty(dummy._Message) == false)
                {
                    info.Add(dummy);
                }
            }

            // Sorted ascending by bbs_id, so the last item has the highest id. OrderBy is stable,
            // so equal ids keep their response order.
            _chatMessageInfoList = info.OrderBy((arg => arg._MessageId)).ToArray();
        }

        public ChatMessageInfo[] GetChatMessageInfos()
        {
            return _chatMessageInfoList;
        }

        public void reloadMessage(bool isReload)
        {
            if (_onReloadMessage != null)
            {
                _onReloadMessage.OnNext(isReload);
            }
        }

        public IObservable<bool> OnReloadMessageAsObservable()
        {
            return _onReloadMessage ?? (_onReloadMessage = new Subject<bool>());
        }
    }
}
