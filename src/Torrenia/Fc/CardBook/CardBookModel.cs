/*
 * Holds the card book's state: the fetched thumbnail lists for cards and for equipment, the
 * currently selected type, and two lazily created subjects. A screen first runs
 * FetchThumbnailInfos for each type. It then calls updateCardType, which notifies subscribers, and
 * those subscribers call GetThumbnailListInfos to get six-item rows for the selected list.
 * Thumbnail clicks reach openDetailWindow and are forwarded to whoever subscribed to
 * OnOpenDetailWindowAsObservable.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;
using UniRx;

namespace Torrenia.Fc.CardBook
{
    public class CardBookModel
    {
        private ThumbnailBaseInfo[] _thumbnailInfoCharaList;
        private ThumbnailBaseInfo[] _thumbnailInfoEquipList;

        /// <summary>
        /// Charactor selects the card list, and every other type selects the equipment list. The
        /// chosen list is null until FetchThumbnailInfos has finished for that type, so reading
        /// rows earlier fails.
        /// </summary>
        private ThumbnailBaseInfo[] CurrentThumbnailBaseInfo
        {
            get
            {
                return _currentCardType == Defs.CardType.Charactor ? _thumbnailInfoCharaList : _thumbnailInfoEquipList;
            }
        }

        private Subject<ThumbnailBaseInfo> _openDetailWindow;

        private Subject<Defs.CardType> onUpdateCardType;
        private Defs.CardType _currentCardType;

        public void clear()
        {
            CommonObject.Instance._ThumbnailSpriteManager.clear();
        }

        public void initialize()
        {
            CommonObject.Instance._ThumbnailSpriteManager.initialize();
        }

        /// <summary>
        /// Coroutine. It reads the master list for the type and the list of owned ids, then waits
        /// one frame before building one ThumbnailBaseInfo per master entry. Each info is given the
        /// full owned-id list through setGetFlg. The new array replaces only the list for the given
        /// type.
        /// </summary>
        public IEnumerator FetchThumbnailInfos(ApiResult result, ItemType cardType)
        {
            var jsonName = cardType == ItemType.Card ? "card_master" : "equipment_master";
            var jsonNameForUserList = cardType == ItemType.Card ? DefsJsonKey.Thumbnail.ThumbnailBook.GET_CARD_LIST : DefsJsonKey.Thumbnail.ThumbnailBook.GET_EQUIPMENT_ID_LIST;
            var userList = JsonObject.GetListJsonDicForKey(result._data, jsonName);

            var getList = new List<int>();
            var getListObj = new List<object>();
            // If the owned-id key is missing, an empty list is passed on. The cast throws if the
            // value is not a List<object>.
            if (result._data.ContainsKey(jsonNameForUserList))
            {
                getListObj = (List<object>)result._data[jsonNameForUserList];
                foreach (var item in getListObj)
                {
                    getList.Add(System.Convert.ToInt32(item));
                }
            }

            yield return null;

            var thumbnailInfoList = new List<ThumbnailBaseInfo>();
            foreach (var user in userList)
            {
                var thumbninfo = new ThumbnailBaseInfo();
                if (cardType == ItemType.Card)
                {
                    thumbninfo.setUserCardInformation(user);
                    thumbninfo.setGetFlg(getList);
                }
                else
                {
                    thumbninfo.setUserEquipmentInfomation(user);
                    thumbninfo.setGetFlg(getList);
                }

                thumbninfo.DeSerialize(cardType == ItemType.Card ? ItemType.Card : ItemType.Equipment, thumbninfo._Id);
                thumbnailInfoList.Add(thumbninfo);
            }

            if (cardType == ItemType.Card)
            {
                _thumbnailInfoCharaList = thumbnailInfoList.ToArray();
            }
            else
            {
                _thumbnailInfoEquipList = thumbnailInfoList.ToArray();
            }
        }

        /// <summary>
        /// Splits the current list into rows of at most six, in order. Example: 14 items give rows
        /// of 6, 6 and 2. An empty list gives an empty array.
        /// </summary>
        public ThumbnailBaseListInfo[] GetThumbnailListInfos()
        {
            var thumbnailLists = new List<ThumbnailBaseListInfo>();

            var infoList = CurrentThumbnailBaseInfo.ToArray();
            int count = 0;
            while (infoList.Length > count)
            {
                var thumbnailBase = new List<ThumbnailBaseInfo>();
                for (int i = 0; 6 > i; i++)
                {
                    if (infoList.Length <= count) { break; }
                    thumbnailBase.Add(infoList[count]);
                    count++;
                }

                var thumbnailBaseListInfo = new ThumbnailBaseListInfo();
                thumbnailBaseListInfo.setInfo(thumbnailBase.ToArray());
                thumbnailLists.Add(thumbnailBaseListInfo);
            }

            return thumbnailLists.ToArray();
        }

        public void updateCardType(Defs.CardType type)
        {
            // The type is stored before subscribers are notified, so a subscriber that reads rows
            // gets the new type's list.
            _currentCardType = type;
            // Nothing is sent until someone has called OnUpdateCardTypeAsObservable.
            if (null != onUpdateCardType)
            {
                onUpdateCardType.OnNext(type);
            }
        }

        public IObservable<Defs.CardType> OnUpdateCardTypeAsObservable()
        {
            return onUpdateCardType ?? (onUpdateCardType = new Subject<Defs.CardType>());
        }

        public void openDetailWindow(ThumbnailBaseInfo info)
        {
            // Clicks made before anyone subscribes are dropped.
            if (_openDetailWindow != null)
            {
                _openDetailWindow.OnNext(info);
            }
        }

        public IObservable<ThumbnailBaseInfo> OnOpenDetailWindowAsObservable()
        {
            return _openDetailWindow ?? (_openDetailWindow = new Subject<ThumbnailBaseInfo>());
        }
    }
}
