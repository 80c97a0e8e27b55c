/*
 * Holds the sale screen's owned items and its confirmation texts. FetchThumbnailInfos parses the
 * server reply into _thumbnailInfoList and then calls sort. sort drops deleted entries and orders
 * the rest into _afterSortThumbnailInfoList, and GetThumbnailListInfos cuts that array into grid
 * rows. Sort settings come from the CardSortModel base. Thumbnail views report clicks through
 * openThumbnailDetail and selectThumbnail, which push to subjects that listeners get from the
 * matching On...AsObservable methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.CardSale
{
    /// <summary>
    /// 売却画面Modelクラス
    /// </summary>
    public class CardSaleModel : Sort.CardSortModel
    {

        /// <summary>
        /// Created lazily by the On...AsObservable methods; while a subject is still null, the
        /// matching push method drops its input.
        /// </summary>
        Subject<Test.Thumbnail.ThumbnailBaseInfo>
            _onOpenThumbnailDetail,
            _onSelectThumbnail;

        private readonly string _cardText = "選択した選手を引退しますか？";
        private readonly string _eqText = "選択したグラシュを売却しますか？";
        private readonly string _alertCardText = "\n<color=red>※引退する選手がグラシュを装備している場合、\nグラシュは自動的に装備から外れます</color>";
        private readonly string _alertEquipmentText = "\n<color=red>※装備中のグラシュが含まれています\n装備中のグラシュは自動的に選手から外れます</color>";
        
        /// <summary>
        /// Written by FetchThumbnailInfos, where it picks the JSON list key; it also picks the text
        /// returned by _bodyText and _alertBodyText.
        /// </summary>
        public Card.CardInfo.CardStatusId _cardIdType;   // タブによってユーザーが持ってるデータの型を変えるのに値をセットする

        private Test.Thumbnail.ThumbnailBaseInfo[] _thumbnailInfoList;
        private Test.Thumbnail.ThumbnailBaseInfo[] _afterSortThumbnailInfoList;

        /// <summary>
        /// Fixed by the constructor. It decides whether entries are parsed as cards or as
        /// equipment, and which deletion flag and id sort uses, separately from _cardIdType.
        /// </summary>
        private Defs.CardType _cardType;

        public Defs.CardType _CardType { get { return _cardType; } }

        public string _bodyText
        {

            get { return _cardIdType == Card.CardInfo.CardStatusId.CardId ? _cardText : _eqText; }

        }

        /// <summary>
        /// 警告メッセージ付き売却メッセージのプロパティ
        /// </summary>
        public string _alertBodyText
        {
            // Makes the same choice as _bodyText, with the red rich-text warning appended after
            // the question.
            get { return _cardIdType == Card.CardInfo.CardStatusId.CardId ? _cardText + _alertCardText : _eqText + _alertEquipmentText; }
        }

        public CardSaleModel(Defs.CardType cardType)
        {
            _cardType = cardType;
        }

        /// <summary>
        /// データリセット
        /// </summary>
        public void clear()
        {

            CommonObject.Instance._ThumbnailSpriteManager.clear();

            setPlayerPrefs();
        }

        /// <summary>
        /// サムネイル情報の取得
        /// </summary>
        public System.Collections.IEnumerator FetchThumbnailInfos(ApiResult result, Card.CardInfo.CardStatusId cardType)
        {
            // The type must be stored before the key choice below. One frame is yielded after
            // setup, before parsing starts.
            _cardIdType = cardType;
            CommonObject.Instance._ThumbnailSpriteManager.initialize();
            initialize(_cardType);
            yield return null;

            string tmp = _cardIdType == Card.CardInfo.CardStatusId.CardId
                ? DefsJsonKey.Thumbnail.USER_CARD_LIST
                : DefsJsonKey.Equipment.USER_EQUIPMENT_LIST;

            List<Dictionary<string, object>> Cards = JsonObject.GetListJsonDicForKey(result._data, tmp);
            List<Test.Thumbnail.ThumbnailBaseInfo> tmpList = new List<Test.Thumbnail.ThumbnailBaseInfo>();

            foreach (Dictionary<string, object> tmpDict in Cards)
            {
                Test.Thumbnail.ThumbnailBaseInfo tmpInfo = new Test.Thumbnail.ThumbnailBaseInfo();

                // Each dictionary is filled as a card or as equipment according to _cardType, not
                // the tab type.
                if(_cardType == Defs.CardType.Card)
                {
                    tmpInfo.setUserCardInformation(tmpDict);
                }
                else
                {
                    tmpInfo.setUserEquipmentInfomation(tmpDict);
                }

                tmpList.Add(tmpInfo);
            }

            // The unfiltered list is kept so sort can rebuild the shown array at any time. Until
            // sort has run here, GetThumbnailListInfos has no array to read.
            _thumbnailInfoList = tmpList.ToArray();
            sort();
            
            yield return null;

        }

        /// <summary>
        /// スクロールビューに渡すデータの作成
        /// </summary>
        public ThumbnailBaseListInfo[] GetThumbnailListInfos()
        {
            List<ThumbnailBaseListInfo> thumbnailBaseListInfos = new List<ThumbnailBaseListInfo>();
            int count = 0;
            // Cuts the sorted array into rows of six for the grid: 14 items give rows of 6, 6 and
            // 2, and an empty array gives no rows.
            while (_afterSortThumbnailInfoList.Length > count)
            {
                //タブの要素数が6で割り切れない場合がある場合はListで作成
                List<Test.Thumbnail.ThumbnailBaseInfo> tmp = new List<Test.Thumbnail.ThumbnailBaseInfo>();
                for (int i = 0; i < 6; i++)
                {
                    if (_afterSortThumbnailInfoList.Length <= count)
                    {
                        break;
                    }
                    tmp.Add(_afterSortThumbnailInfoList[count]);
                    count++;
                }
                ThumbnailBaseListInfo _tmp = new ThumbnailBaseListInfo();
                _tmp.setInfo(tmp.ToArray());
                thumbnailBaseListInfos.Add(_tmp);
            }
            return thumbnailBaseListInfos.ToArray();
        }

        public override void sort()
        {
            if(_cardType == Defs.CardType.Card)
            {
                // Deleted entries are left out of each sort without touching the raw list. Ties on
                // the sort key fall back to ascending master id, even in descending mode: keys 3,
                // 1, 3 with ids 20, 5, 10 give ids 5, 10, 20 ascending and 10, 20, 5 descending.
                List<Test.Thumbnail.ThumbnailBaseInfo> tmpList = _thumbnailInfoList.Where(arg => !arg._Card._CardVariableData._isDelFlg).ToList();
                if (!_IsDescending)
                    _afterSortThumbnailInfoList = tmpList.OrderBy(x => Test.Card.CardSort.getSortToInt(_NowSortType, x._Card)).ThenBy(x => x._Card._CardMaster.CardId).ToArray();
                else
                    _afterSortThumbnailInfoList = tmpList.OrderByDescending(x => Test.Card.CardSort.getSortToInt(_NowSortType, x._Card)).ThenBy(x => x._Card._CardMaster.CardId).ToArray();
            }
            else
            {
                // Same filter and ordering for equipment, using its own deletion flag and
                // equipment id.
                List<Test.Thumbnail.ThumbnailBaseInfo> tmpList = _thumbnailInfoList.Where(arg => !arg._Equipment._EquipmentVariableData._isDelFlg).ToList();
                if (!_IsDescending)
                    _afterSortThumbnailInfoList = tmpList.OrderBy(x => Test.Card.CardSort.getSortToInt(_NowSortType, x._Equipment)).ThenBy(x => x._Equipment._EquipmentMaster.EquipmentId).ToArray();
                else
                    _afterSortThumbnailInfoList = tmpList.OrderByDescending(x => Test.Card.CardSort.getSortToInt(_NowSortType, x._Equipment)).ThenBy(x => x._Equipment._EquipmentMaster.EquipmentId).ToArray();
            }

        }


        /// <summary>
        /// サムネイル情報のみの更新
        /// </summary>
        public void updateThumbnailOnly()
        {
            // Reissues the current sort type without changing it.
            setSortType(_NowSortType);
        }

        /// <summary>
        /// サムネイルクリック時の処理
        /// </summary>
        public void openThumbnailDetail(Test.Thumbnail.ThumbnailBaseInfo info)
        {
            if (_onOpenThumbnailDetail != null)
            {
                _onOpenThumbnailDetail.OnNext(info);
            }
        }

        /// <summary>
        /// サムネイル詳細起動のイベント
        /// </summary>
        public IObservable<Test.Thumbnail.ThumbnailBaseInfo> OnOpenThumbnailDetailAsObservable()
        {
            // The subject is made on first request, so a listener must subscribe before clicks are
            // forwarded.
            return _onOpenThumbnailDetail ?? (_onOpenThumbnailDetail = new Subject<Test.Thumbnail.ThumbnailBaseInfo>());
        }

        /// <summary>
        /// サムネイルチェック時の処理
        /// </summary>
        public void selectThumbnail(Test.Thumbnail.ThumbnailBaseInfo info)
        {
            if (_onSelectThumbnail != null)
            {
                _onSelectThumbnail.OnNext(info);
            }
        }

        /// <summary>
        /// サムネイルチェックイベント
        /// </summary>
        public IObservable<Test.Thumbnail.ThumbnailBaseInfo> OnSelectThumbnailAsObservable()
        {
            return _onSelectThumbnail ?? (_onSelectThumbnail = new Subject<Test.Thumbnail.ThumbnailBaseInfo>());
        }

    }
}
