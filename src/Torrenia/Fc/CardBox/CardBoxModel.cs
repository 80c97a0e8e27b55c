/*
 * Turns a server reply into the player's card thumbnails, filters and sorts them, and serves them
 * as rows of six for the scrolling list. FetchThumbnailInfos must run first: it fills the raw
 * array and calls sort(), which builds the filtered, ordered array that GetThumbnailListInfos
 * later cuts into rows. The deposited switch changes the filter and then hands the unchanged sort
 * type back to the base class. Detail and long-press events from the row views pass through here
 * to whoever subscribed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torrenia.Fc.Test.Card;
using Torrenia.Fc.Test.Thumbnail;
using Extensions;
using JsonFx.Json;
using UniRx;
using UnityEngine;
using Torrenia.Fc.Sort;

namespace Torrenia.Fc.CardBox
{
  public class CardBoxModel : CardSortModel
  {
	private ThumbnailBaseInfo[] _thumbnailInfoList;

	private ThumbnailBaseInfo[] _afterSortThumbnailInfoList;

	//自分が配置しているか
	private bool _isDepositedCardElement = false;

	//カードの詳細を表示するためのコールバック
	private Subject<ThumbnailBaseInfo> _onOpenThumbnailDetail;

	//サムネイルクリック時コールバック
	private Subject<ThumbnailBaseInfo> _onClickThumbnail;

	public CardBoxModel()
	{
	}

	public void clear()
	{
	  setPlayerPrefs();
	}

	//
	// ThumbnailBaseInfo[] thumbnailInfoList
	// 取得する。
	//
	public IEnumerator FetchThumbnailInfos(ApiResult result)
	{
	  // Sets up the base sort model for character cards before any parsing; then one frame is
	  // yielded before the reply is read.
	  this.initialize(Defs.CardType.Character);

	  yield return null;
	  //ここでサーバからデータをとる。
	  List<System.Collections.Generic.Dictionary<string, object>> data = JsonObject.GetListJsonDicForKey(result._data, DefsJsonKey.Thumbnail.USER_CARD_LIST);

	  List<ThumbnailBaseInfo> infos = new List<ThumbnailBaseInfo>();

	  foreach (System.Collections.Generic.Dictionary<string, object> item in data)
	  {
		ThumbnailBaseInfo tmp = new ThumbnailBaseInfo();
		tmp.setUserCardInformation(item);
		tmp.DeSerialize(ItemType.Card, tmp._Id);
		infos.Add(tmp);
	  }

	  _thumbnailInfoList = infos.ToArray();
	  // Also keeps the parsed, unfiltered array in the shared Cache under a fixed key.
	  Cache.getInstance().set("test_UserCardModelList", _thumbnailInfoList);

	  // Builds _afterSortThumbnailInfoList, so row building works only after this has run.
	  sort();
	}

	//
	// Thumbnails
	//
	public ThumbnailBaseListInfo[] GetThumbnailListInfos()
	{
	  List<ThumbnailBaseListInfo> thumbList = new List<ThumbnailBaseListInfo>();

	  int num = 0;
	  // Cuts the sorted array into rows of at most six: 14 items give rows of 6, 6 and 2. An empty
	  // array gives no rows. A null array, before any fetch, throws.
	  while (_afterSortThumbnailInfoList.Length > num)
	  {
		//指定リスト数だけ作る
		List<ThumbnailBaseInfo> list = new List<ThumbnailBaseInfo>();

		for (int i = 0; i < 6; i++)
		{
		  if (_afterSortThumbnailInfoList.Length <= num)
		  {
			break;
		  }

		  list.Add(_afterSortThumbnailInfoList[num]);
		  num += 1;
		}

		ThumbnailBaseListInfo tmp = new ThumbnailBaseListInfo();
		tmp.setInfo(list.ToArray());

		thumbList.Add(tmp);
	  }
	  return thumbList.ToArray();
	}

	//
	// sortフィルの中身
	//
	public override void sort()
	{
	  // Keeps only cards whose status equals 2 when the deposited switch is on and 1 when it is
	  // off, and drops cards flagged as deleted.
	  List<ThumbnailBaseInfo> infoList = _thumbnailInfoList
		   .Where(x => x._Card._UserCard._Status == (_isDepositedCardElement ? 2 : 1) && !x._Card._CardVariableData._isDelFlg)
		   .ToList();

	  if (!_IsDescending)
	  {
		// Card id breaks ties in ascending order, even in descending mode. For keys 3, 1, 3 with
		// ids 9, 4, 2, ascending gives (1,4), (3,2), (3,9).
		_afterSortThumbnailInfoList =
		  infoList.OrderBy(x => Test.Card.CardSort.getSortToInt(_NowSortType, x._Card))
			  .ThenBy(x => x._Card._UserCard._CardId)
			  .ToArray();
	  }
	  else
	  {
		_afterSortThumbnailInfoList =
		  infoList.OrderByDescending(x => Test.Card.CardSort.getSortToInt(_NowSortType, x._Card))
			  .ThenBy(x => x._Card._UserCard._CardId)
			  .ToArray();
	  }
	}

	public void updateThumbnailOnly()
	{
	  setSortType(_NowSortType);
	}

	//switchの入れ替え
	public void setShowOtherCardElement(bool isShow)
	{
	  _isDepositedCardElement = isShow;
	  // The new flag is only read by sort(). This line re-submits the current sort type, so the
	  // flag takes effect in the same way as a sort change.
	  setSortType(_NowSortType);
	}

	//カードの詳細を表示するためのコールバック
	public void openThumbnailDetail(ThumbnailBaseInfo info)
	{
	  // The subject is created only on first subscription, so events raised before anyone
	  // subscribes are dropped.
	  if (_onOpenThumbnailDetail != null) _onOpenThumbnailDetail.OnNext(info);
	}

	//サムネイルクリック時コールバック
	public void clickThumbnail(ThumbnailBaseInfo info)
	{
	  if (_onClickThumbnail != null) _onClickThumbnail.OnNext(info);
	}

	//サムネイルクリック時コールバック
	public IObservable<ThumbnailBaseInfo> OnClickThumbnailAsObservable()
	{
	  return (_onClickThumbnail ?? (_onClickThumbnail = new Subject<ThumbnailBaseInfo>()));
	}

	//カードの詳細を表示するためのコールバック
	public IObservable<ThumbnailBaseInfo> OnOpenThumbnailDetailAsObservable()
	{
	  return (_onOpenThumbnailDetail ?? (_onOpenThumbnailDetail = new Subject<ThumbnailBaseInfo>()));
	}

  }
}
