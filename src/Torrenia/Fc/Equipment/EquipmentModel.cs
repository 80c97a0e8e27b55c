/*
 * Holds the user's equipment as thumbnail entries for the equipment screen. FetchThumbnailInfos
 * builds one entry per item in the API list, marks the item currently set on the base card, flags
 * items the card can't use, and sorts. sort keeps only entries with an equipment attribute and
 * orders them by the current sort key, then by equipment id. GetThumbnailListInfos cuts the sorted
 * array into rows of six for the scroll view. Taps and long presses reach subscribers through two
 * lazily created subjects, so the screen must subscribe before events are forwarded.
 */
using UniRx;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Torrenia.Fc.Test.Card;
using Torrenia.Fc.Test.Thumbnail;
using Torrenia.Fc.Sort;

namespace Torrenia.Fc.Equipment
{
    /** 装備カードモデル. */
	public class EquipmentModel : CardSortModel
    {
        /** 戦士情報リスト. */
        private ThumbnailBaseInfo[] _thumbnailInfoList;
        /** ソート後の戦士情報リスト. */
        private ThumbnailBaseInfo[] _afterSortThumbnailInfoList;
        /** カードを長押し時に呼ばれる時. */
        private Subject<ThumbnailBaseInfo> _onOpenThumbnailDetail;
        /** カード選択時に呼ばれる時. */
        private Subject<ThumbnailBaseInfo> _onClickThumbnail;
        /** セレクト装備. */
        private ThumbnailBaseInfo _selectInfo;
        /** このカードの情報. */
        public ThumbnailBaseInfo _baseUserCardInfo;
        /**
         * 選択されたサムネイル情報を取得する.
         * @return サムネイル情報
         */
        public ThumbnailBaseInfo _BaseThumbnailInfo
        {
            // Despite its doc text, this returns the entry matched to the base card's set
            // equipment during the fetch, or null if none matched.
            get { return this._selectInfo; }
        }
        /**
         * constructor.
         * @param userCardInfo このカードの情報
         */
        public EquipmentModel(ThumbnailBaseInfo userCardInfo)
        {
            this._baseUserCardInfo = userCardInfo;
        }
        /** 解放の時に呼ばれる時. */
        public void clear()
        {
            // Clears the shared thumbnail sprites, then calls the inherited setPlayerPrefs.
            CommonObject.Instance._ThumbnailSpriteManager.clear();
            this.setPlayerPrefs();
        }
        /**
         * 装備情報を取得する.
         * @param result 装備情報
         * @return IEnumerator
         */
        public IEnumerator FetchThumbnailInfos(ApiResult result, ThumbnailBaseInfo equippedUserCardInfo)
        {
            // Must run before sort, which reads the inherited _NowSortType and _IsDescending.
            this.initialize(Defs.CardType.Equipment);

            yield return null;

            List<Dictionary<string, object>> infoList = JsonObject.GetListJsonDicForKey(result._data, DefsJsonKey.Equipment.USER_EQUIPMENT_LIST);
            List<ThumbnailBaseInfo> list = new List<ThumbnailBaseInfo>();
            foreach (Dictionary<string, object> info in infoList)
            {
                ThumbnailBaseInfo thumbnailInfo = new ThumbnailBaseInfo();
                thumbnailInfo.setUserEquipmentInfomation(info);
                
                // The entry whose id equals the base card's set equipment id becomes _selectInfo
                // and gets _nowUseFlg; a later match would overwrite _selectInfo.
                if (thumbnailInfo._Equipment._UserEquipment._UserEquipmentId == equippedUserCardInfo._Card._UserCard._SetUserEquipmentId)
                {
                    this._selectInfo = thumbnailInfo;
                    thumbnailInfo._Equipment._EquipmentVariableData._nowUseFlg = true;
                }

                // Unusable items stay in the list with a flag, and the screen ignores taps on
                // them.
                if (!isAvailable(thumbnailInfo, equippedUserCardInfo))
                {
                    thumbnailInfo._Equipment._EquipmentVariableData._noAvailable = true;
                }
                
                list.Add(thumbnailInfo);
            }
            // The unfiltered list is kept, so each sort call filters and orders it again.
            this._thumbnailInfoList = list.ToArray();
            this.sort();

            yield return null;
        }
        /**
         * サムネイルリスト情報を取得する.
         * @return サムネイルリスト情報
         */
        public ThumbnailBaseListInfo[] GetThumbnailListInfos()
        {
            List<ThumbnailBaseListInfo> result = new List<ThumbnailBaseListInfo>();


            int num = 0;
            // Chunks into rows of six: 14 entries give rows of 6, 6 and 2, and an empty list gives
            // an empty array.
            while (this._afterSortThumbnailInfoList.Length > num)
            {
                List<ThumbnailBaseInfo> infoList = new List<ThumbnailBaseInfo>();
                for (int i = 0; 6 > i; i++)
                {
                    if (this._afterSortThumbnailInfoList.Length <= num)
                    {
                        break;
                    }
                    infoList.Add(this._afterSortThumbnailInfoList[num]);
                    num++;
                }

                ThumbnailBaseListInfo info = new ThumbnailBaseListInfo();
                info.setInfo(infoList.ToArray());
                result.Add(info);
            }

            return result.ToArray();
        }
        /** 戦士情報をソートする. */
        public override void sort()
        {
            List<ThumbnailBaseInfo> refineInfoList = this.RefineThumbnailInfoList();

            if (!this._IsDescending)
            {
                // Ascending by the sort key, with ties broken by ascending EquipmentId in both
                // directions.
                this._afterSortThumbnailInfoList = refineInfoList
                    .OrderBy(x => Test.Card.CardSort.getSortToInt(this._NowSortType, x._Equipment))
                    .ThenBy(x => x._Equipment._EquipmentMaster.EquipmentId)
                    .ToArray();
            }
            else
            {
                this._afterSortThumbnailInfoList = refineInfoList
                    .OrderByDescending(x => Test.Card.CardSort.getSortToInt(this._NowSortType, x._Equipment))
                    .ThenBy(x => x._Equipment._EquipmentMaster.EquipmentId)
                    .ToArray();
            }
        }
        /**
         * 戦士情報リストから、検索情報を除いているリストを返す.
         * @return 検索情報を除いている戦士情報リスト
         */
        private List<ThumbnailBaseInfo> RefineThumbnailInfoList()
        {
            return _thumbnailInfoList.Where((ThumbnailBaseInfo arg) =>
            {
                // Drops entries whose master attribute is Exp or outside ids 1–3.
                return EquipmentElement.isEquipmentElement((int)arg._Equipment._EquipmentMaster.Element);
            }).ToList();
        }
        /**
         * 装備箇所が使用可能かを判定する.
         * @param _baseInfo サムネイル情報
         * @param equippedUserCardInfo ユーザが持っている戦士情報
         * @return 使用出来る時true、そうじゃなければfalse
         */
        private bool isAvailable(ThumbnailBaseInfo _baseInfo, ThumbnailBaseInfo equippedUserCardInfo)
        {
            // 装備レアリティを確認
            int rarity10 = equippedUserCardInfo._Card._CardMaster.Rarity;
            int equipmentRarity = _baseInfo._Equipment._EquipmentMaster.Rarity;
            // The card rarity is rounded up to a multiple of ten (23 gives 30, 30 stays 30), and
            // equipment rarer than that is refused.
            rarity10 = Mathf.CeilToInt(rarity10 / 10f) * 10;
            if (rarity10 < equipmentRarity) return false;

            // Any match in the three lists returns true. A 0 entry stops that list and sets the
            // flag true, but each later non-null list resets it to false. So with card ids [0] and
            // character ids [3] that don't match, the result is false. With all three lists null,
            // it is true.
            bool isElementMissing = true;
            //装備箇所処理の中に、cardだけのところ
            int[] availableCardIds = _baseInfo._Equipment._EquipmentMaster.AvailableCardIds;
            if (availableCardIds != null)
            {
                isElementMissing = false;
                foreach (int cardId in availableCardIds)
                {
                    if (cardId == 0) { isElementMissing = true; break; }
                    else if (equippedUserCardInfo._Card._CardMaster.CardId == cardId)
                    {
                        return true;
                    }
                }
            }
            //装備箇所処理の中に、キャラクターだけのところ
            int[] availableCharacterIds = _baseInfo._Equipment._EquipmentMaster.AvailableCharacterIds;
            if (availableCharacterIds != null)
            {
                isElementMissing = false;
                foreach (int characterId in availableCharacterIds)
                {
                    if (characterId == 0) { isElementMissing = true; break; }
                    else if (equippedUserCardInfo._Card._CardMaster.CharacterId == characterId)
                    {
                        return true;
                    }
                }
            }

            int[] availableCharacterElements = _baseInfo._Equipment._EquipmentMaster.AvailableCharacterElements;
            if (availableCharacterElements != null)
            {
                isElementMissing = false;
                foreach (int characterElement in availableCharacterElements)
                {
                    if (characterElement == 0) { isElementMissing = true; break; }
                    else if ((int)equippedUserCardInfo._Card._CardMaster.Element == characterElement)
                    {
                        return true;
                    }
                }
            }
            return isElementMissing;
        }
        /** サムネイルだけを更新する. */
        public void updateThumbnailOnly()
        {
            // Reapplies the current sort type through the inherited setSortType.
            this.setSortType(this._NowSortType);
        }
        /**
         * カードの詳細画面を開くイベント.
         * @param info サムネイル情報
         */
        public void openThumbnailDetail(ThumbnailBaseInfo info)
        {
            // With no subscriber yet the subject is null and the event is dropped.
            if (_onOpenThumbnailDetail != null)
            {
                _onOpenThumbnailDetail.OnNext(info);
            }
        }
        public IObservable<ThumbnailBaseInfo> OnOpenThumbnailDetailAsObservable()
        {
            // Creates the subject on first call and returns the same instance afterwards.
            return (this._onOpenThumbnailDetail ?? (this._onOpenThumbnailDetail = new Subject<ThumbnailBaseInfo>()));
        }
        /**
         * カードを詳細するときのイベント Subject.
         * @param info サムネイル情報
         */
        public void clickThumbnail(ThumbnailBaseInfo info)
        {
            // Dropped when nothing has subscribed through OnClickThumbnailAsObservable yet.
            if (_onClickThumbnail != null)
            {
                _onClickThumbnail.OnNext(info);
            }
        }
        public IObservable<ThumbnailBaseInfo> OnClickThumbnailAsObservable()
        {
            // Created lazily like the detail subject; the screen subscribes once in openScene.
            return (this._onClickThumbnail ?? (this._onClickThumbnail = new Subject<ThumbnailBaseInfo>()));
        }
    }
}
