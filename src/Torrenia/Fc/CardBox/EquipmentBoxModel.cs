/*
 * The equipment version of the card box model: it parses the user's equipment list from the server
 * reply, sorts it, and cuts it into rows of six. Unlike the card model, it applies no status or
 * deleted-item filter, has no deposited switch, and writes nothing to the cache.
 * FetchThumbnailInfos must run before GetThumbnailListInfos.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torrenia.Fc.Sort;
using Torrenia.Fc.Test.Card;
using Torrenia.Fc.Test.Thumbnail;
using Extensions;
using JsonFx.Json;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.CardBox
{
  public class EquipmentBoxModel : CardSortModel
  {
	private ThumbnailBaseInfo[] _thumbnailInfoList;

	private ThumbnailBaseInfo[] _afterSortThumbnailInfoList;

	//カードの詳細を表示するためのコールバック
	private Subject<ThumbnailBaseInfo> _onOpenThumbnailDetail;

	//サムネイルクリック時コールバック
	private Subject<ThumbnailBaseInfo> _onClickThumbnail;

	public EquipmentBoxModel()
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
	  // Sets up the base sort model for equipment before parsing, then yields one frame.
	  this.initialize(Defs.CardType.Equipment);

	  yield return null;
	  //ここでサーバからデータをとる。
	  List<System.Collections.Generic.Dictionary<string, object>> data = JsonObject.GetListJsonDicForKey(result._data, DefsJsonKey.Equipment.USER_EQUIPMENT_LIST);

	  List<ThumbnailBaseInfo> infos = new List<ThumbnailBaseInfo>();

	  foreach (System.Collections.Generic.Dictionary<string, object> item in data)
	  {
		ThumbnailBaseInfo tmp = new ThumbnailBaseInfo();
		tmp.setUserEquipmentInfomation(item);
		tmp.DeSerialize(ItemType.Equipment, tmp._Id);
		infos.Add(tmp);
	  }

	  _thumbnailInfoList = infos.ToArray();

	  sort();
	}

	//
	// Thumbnails
	//
	public ThumbnailBaseListInfo[] GetThumbnailListInfos()
	{
	  List<ThumbnailBaseListInfo> thumbList = new List<ThumbnailBaseListInfo>();

	  int num = 0;
	  // Rows of at most six: 7 items give rows of 6 and 1. No items give no rows. The list is null
	  // until a fetch has run, and reading it then throws.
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
	  // Copies every parsed item, because nothing is filtered out here.
	  List<ThumbnailBaseInfo> infoList = _thumbnailInfoList
		   .ToList();

	  if (!_IsDescending)
	  {
		// Equipment id breaks ties in ascending order in both sort directions.
		_afterSortThumbnailInfoList =
		  infoList.OrderBy(x => Test.Card.CardSort.getSortToInt(_NowSortType, x._Equipment))
			  .ThenBy(x => x._Equipment._UserEquipment._EquipmentId)
			  .ToArray();
	  }
	  else
	  {
		_afterSortThumbnailInfoList =
		  infoList.OrderByDescending(x => Test.Card.CardSort.getSortToInt(_NowSortType, x._Equipment))
			  .ThenBy(x => x._Equipment._UserEquipment._EquipmentId)
			  .ToArray();
	  }
	}

	public void updateThumbnailOnly()
	{
	  setSortType(_NowSortType);
	}

	//カードの詳細を表示するためのコールバック
	public void openThumbnailDetail(ThumbnailBaseInfo info)
	{
	  // Events raised before the first subscription are dropped, because the subject does not
	  // exist yet.
	  if (_onOpenThumbnailDetail != null) _onOpenThumbnailDetail.OnNext(info);
	}

	//カードの詳細を表示するためのコールバック
	public IObservable<ThumbnailBaseInfo> OnOpenThumbnailDetailAsObservable()
	{
	  return (_onOpenThumbnailDetail ?? (_onOpenThumbnailDetail = new Subject<ThumbnailBaseInfo>()));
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

  }
}
