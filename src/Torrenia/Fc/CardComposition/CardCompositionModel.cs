/*
 * Loads the player's owned cards or equipment from an API result, narrows them to those that fit
 * the current composition process, sorts them and splits them into rows of six for display.
 * FetchThumbnailInfos parses the JSON into _thumbnailInfoList and then calls sort. sort runs
 * RefineThumbnailInfoList to filter, then orders the result into _afterSortThumbnailInfoList,
 * which GetThumbnailListInfos reads. FetchThumbnailInfos must therefore finish before
 * GetThumbnailListInfos is called. Detail and click events travel through two Subjects that are
 * created only when a caller first asks for the observable.
 */
using System;
using UniRx;
using Torrenia.Fc.Test.Thumbnail;
using Torrenia.Fc.Test.Card;
using Torrenia.Fc.Card;
using Torrenia.Fc.Equipment;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Torrenia.Fc.CardComposition
{
public class CardCompositionModel : Torrenia.Fc.Sort.CardSortModel
{
	/// <summary>
	/// Unfiltered entries in the order the API returned them. This is null until
	/// FetchThumbnailInfos has run.
	/// </summary>
	ThumbnailBaseInfo[] _thumbnailInfoList;

	/// <summary>
	/// Filtered and ordered entries written by sort. This is null until sort has run once.
	/// </summary>
	ThumbnailBaseInfo[] _afterSortThumbnailInfoList;

	/// <summary>
	/// Created lazily by OnOpenThumbnailDetailAsObservable. While it is null, openThumbnailDetail
	/// drops the event.
	/// </summary>
	Subject<ThumbnailBaseInfo> _onOpenThumbnailDetail;

	Subject<ThumbnailBaseInfo> _onClickThumbnail;

	/// <summary>
	/// 合成の種類を呼び出し元で判別できるようにする
	/// </summary>
	private Defs.CompoProcessType _compoProcessType;

	/// <summary>
	/// カードか装備かを判定できるように
	/// </summary>
	private Defs.CardType _cardType;

	public CardCompositionModel(Defs.CompoProcessType compoProcessType, Defs.CardType cardType)
	{
		_compoProcessType = compoProcessType;
		_cardType = cardType;
	}

	public Defs.CompoProcessType _CompoProcessType
	{
		get{ return _compoProcessType; }
	}

	public Defs.CardType _CardType
	{
		get{ return _cardType; }
	}

	/// <summary>
	/// Always clears the shared sprite manager. setPlayerPrefs is skipped for the two limit-break
	/// process types.
	/// </summary>
	public void clear()
	{
		CommonObject.Instance._ThumbnailSpriteManager.clear();
		if (_compoProcessType == Defs.CompoProcessType.LimitBreak ||
				_compoProcessType == Defs.CompoProcessType.LimitBreakItem)
			return;
		setPlayerPrefs();
	}

	/// <summary>
	/// Runs as a coroutine and yields one frame after initialization and one after sorting. If the
	/// key is absent, the lists built here are whatever GetListJsonDicForKey returns.
	/// </summary>
	public IEnumerator FetchThumbnailInfos(ApiResult result)
	{
		CommonObject.Instance._ThumbnailSpriteManager.initialize();
		initialize(_cardType);
		yield return null;
		// Only Card reads the user card list. Every other card type reads the equipment list and
		// is parsed as equipment below.
		string listKeyName = _cardType == Defs.CardType.Card ?
			DefsJsonKey.Thumbnail.USER_CARD_LIST : DefsJsonKey.Equipment.USER_EQUIPMENT_LIST;
		List<Dictionary<string, object>> muc_dics = JsonObject.GetListJsonDicForKey(result._data, listKeyName);
		List<ThumbnailBaseInfo> info_list = new List<ThumbnailBaseInfo>();
		foreach(Dictionary<string, object> dic in muc_dics)
		{
			ThumbnailBaseInfo info = new ThumbnailBaseInfo();
			if(_cardType == Defs.CardType.Card)
			{
				info.setUserCardInformation(dic);
			}
			else
			{
				info.setUserEquipmentInfomation(dic);
			}
			info_list.Add(info);
		}

		_thumbnailInfoList = info_list.ToArray();
		// Sorting right after loading means _afterSortThumbnailInfoList is ready when the
		// coroutine ends.
		sort();
		yield return null;
	}

	public ThumbnailBaseListInfo[] GetThumbnailListInfos()
	{
		List<ThumbnailBaseListInfo> list_thumbnailbaseinfo = new List<ThumbnailBaseListInfo>();
		int count = 0;
		// Walks the sorted array with one shared counter and cuts it into rows of at most six. For
		// example, 14 entries give rows of 6, 6 and 2, and 0 entries give an empty array.
		while(_afterSortThumbnailInfoList.Length > count)
		{
			List<ThumbnailBaseInfo> thubnail_list = new List<ThumbnailBaseInfo>();
			// 1アイテム６件づつをリストにする
			for(int i = 0; 6 > i; i++)
			{
				// Stops the last row early when fewer than six entries remain.
				if(_afterSortThumbnailInfoList.Length <= count)
				{
					break;
				}
				thubnail_list.Add(_afterSortThumbnailInfoList[count]);
				count++;
			}

			ThumbnailBaseListInfo thumbnailbaseinfo = new ThumbnailBaseListInfo();
			thumbnailbaseinfo.setInfo(thubnail_list.ToArray());
			list_thumbnailbaseinfo.Add(thumbnailbaseinfo);
		}
		return list_thumbnailbaseinfo.ToArray();
	}

	/// <summary>
	/// Orders by the integer that getSortToInt returns for the current sort type. Ties are always
	/// broken by ascending master id, even in descending mode, so rows with equal keys keep a
	/// stable order.
	/// </summary>
	public override void sort()
	{
		List<ThumbnailBaseInfo> afterSortList = RefineThumbnailInfoList();
		if(_cardType == Defs.CardType.Card)
		{
			if(!_IsDescending)
			{
				_afterSortThumbnailInfoList = afterSortList.OrderBy(x => Test.Card.CardSort.getSortToInt(_NowSortType, x._Card))
					.ThenBy(x => x._Card._CardMaster.CardId)
					.ToArray();
			}
			else
			{
				_afterSortThumbnailInfoList = afterSortList.OrderByDescending(x => Test.Card.CardSort.getSortToInt(_NowSortType, x._Card))
					.ThenBy(x => x._Card._CardMaster.CardId).ToArray();
			}
		}
		else
		{
			if(!_IsDescending)
			{
				_afterSortThumbnailInfoList = afterSortList.OrderBy(x => Test.Card.CardSort.getSortToInt(_NowSortType, x._Equipment))
					.ThenBy(x => x._Equipment._EquipmentMaster.EquipmentId)
					.ToArray();
			}
			else
			{
				_afterSortThumbnailInfoList = afterSortList.OrderByDescending(x => Test.Card.CardSort.getSortToInt(_NowSortType, x._Equipment))
					.ThenBy(x => x._Equipment._EquipmentMaster.EquipmentId).ToArray();
			}
		}
	}

	/// <summary>
	/// Picks the filter for this process type. Cards are handled here, and every other card type
	/// goes to the equipment version.
	/// </summary>
	private List<ThumbnailBaseInfo> RefineThumbnailInfoList()
	{
		if(_cardType == Defs.CardType.Card)
		{
			switch(_compoProcessType)
			{
			case Defs.CompoProcessType.PowerUp:
				// Drops other-element cards and rarity 90. It also drops cards that are fully
				// raised, meaning skill level at least 5 and level at or above the master maximum.
				return _thumbnailInfoList.Where((arg) =>
					!ElementInfo.isOtherCardElement((int)arg._Card._CardMaster.Element)
					&&!((arg._Card._UserCard._SkillLevel >= 5 && arg._Card._UserCard._Level >= arg._Card._CardMaster.LevelMax) || arg._Card._CardMaster.Rarity == 90)
				).ToList();
			case Defs.CompoProcessType.PowerUpDx:
				// Drops cards whose five added-stat counts sum to 30 or more. For example,
				// 10+10+5+5+0 = 30 is dropped, while 29 is kept.
				return _thumbnailInfoList.Where((arg) =>
					!ElementInfo.isOtherCardElement((int)arg._Card._CardMaster.Element)
					&&!(arg._Card._UserCard._AddAttackCount + arg._Card._UserCard._AddDefenseCount + 
						arg._Card._UserCard._AddSpeedCount + arg._Card._UserCard._AddEvadeCount + arg._Card._UserCard._AddTechniqueCount >= 30)
				).ToList();
			case Defs.CompoProcessType.LimitBreak:
				// Cards already at their limit-break maximum stay in the list but are marked
				// unselectable. The flag is written onto the shared card object, so it persists
				// across later sorts.
				for (int i = 0; i < _thumbnailInfoList.Count(); i++)
				{
					if (_thumbnailInfoList[i]._Card._UserCard._LimitBreakCount >= _thumbnailInfoList[i]._Card._CardMaster.LimitMaxCount)
					{
						_thumbnailInfoList[i]._Card._CardVariableData._canSelect = false;
					}
				}
				// Cards whose master allows no limit break at all are removed rather than flagged.
				return _thumbnailInfoList.Where((arg) =>
					!ElementInfo.isOtherCardElement((int)arg._Card._CardMaster.Element)
					&& !(arg._Card._CardMaster.LimitMaxCount < 1)
				).ToList();
			case Defs.CompoProcessType.Evolution:
				return _thumbnailInfoList.ToList();
			case Defs.CompoProcessType.Equipment:
				return _thumbnailInfoList.Where((arg) =>
					!ElementInfo.isOtherCardElement((int)arg._Card._CardMaster.Element)
					&&!(arg._Card._CardMaster.Rarity == 90)
				).ToList();
			case Defs.CompoProcessType.LimitBreakItem:
				// Reads the cached item subcategory. With None, maxed cards are removed outright
				// instead of being flagged.
				ItemModel.SubCategory subCategory = ItemList.getCacheSelectSubCategory();
				if(subCategory == ItemModel.SubCategory.None)
				{
					return _thumbnailInfoList.Where((arg) =>
						!ElementInfo.isOtherCardElement((int)arg._Card._CardMaster.Element)
						&&!(arg._Card._CardMaster.LimitMaxCount < 1)
						&&!(arg._Card._UserCard._LimitBreakCount >= arg._Card._CardMaster.LimitMaxCount)
					).ToList();
				}
				else
				{
					List<ThumbnailBaseInfo> returnList = new List<ThumbnailBaseInfo>();
					// The subcategory name is split on underscores. Part one is read as the
					// element and part two as the rarity, so a name with no underscore would fail
					// on index 1.
					string[] selectItemShopId = subCategory.ToString().Split('_');
					ElementInfo.Element element = ElementInfo.getStringToElementType(selectItemShopId[0]);
					RarityInfo.CardRarity rarity = RarityInfo.getStringToRarityType(selectItemShopId[1]);
					foreach(ThumbnailBaseInfo info in _thumbnailInfoList)
					{
						// This branch has no other-element check. Maxed cards matching the element
						// and rarity are kept but flagged unselectable.
						if(info._Card._CardMaster.LimitMaxCount < 1)
							continue;
						if(element == ElementInfo.Element.All || (int)info._Card._CardMaster.Element == (int)element)
						{
							if((rarity == RarityInfo.CardRarity.ALL || info._Card._CardMaster.Rarity == (int)rarity))
							{
								if(info._Card._UserCard._LimitBreakCount >= info._Card._CardMaster.LimitMaxCount)
								{
									info._Card._CardVariableData._canSelect = false;
								}
								returnList.Add(info);
							}
						}
					}
					return returnList;
				}
			default:
				return null;
			}
		}
		else
		{
			return RefineEquipmentThumbnailInfoList();
		}
	}

	/// <summary>
	/// Mirrors the card filters for equipment, with a few differences. PowerUp checks only level
	/// and rarity. The None item branch does not exclude LimitMaxCount below 1. The filtered item
	/// branch removes maxed equipment instead of flagging it.
	/// </summary>
	private List<ThumbnailBaseInfo> RefineEquipmentThumbnailInfoList()
	{
		switch(_compoProcessType)
		{
		case Defs.CompoProcessType.PowerUp:
			return _thumbnailInfoList.Where((arg) =>
				!EquipmentElement.isOtherEquipmentElement((int)arg._Equipment._EquipmentMaster.Element)
				&&!(arg._Equipment._UserEquipment._Level >= arg._Equipment._EquipmentMaster.LevelMax || arg._Equipment._EquipmentMaster.Rarity == 90)
			).ToList();
		case Defs.CompoProcessType.PowerUpDx:
			return _thumbnailInfoList.Where((arg) =>
				!EquipmentElement.isOtherEquipmentElement((int)arg._Equipment._EquipmentMaster.Element)
				&&!(arg._Equipment._UserEquipment._AddAttackCount + arg._Equipment._UserEquipment._AddDefenseCount + 
					arg._Equipment._UserEquipment._AddSpeedCount + arg._Equipment._UserEquipment._AddEvadeCount + arg._Equipment._UserEquipment._AddTechniqueCount >= 30)
			).ToList();
		// Equipment at its limit-break maximum is flagged unselectable on its shared variable data
		// but kept in the list.
		case Defs.CompoProcessType.LimitBreak:
			for (int i = 0; i < _thumbnailInfoList.Count(); i++)
			{
				if (_thumbnailInfoList[i]._Equipment._UserEquipment._LimitBreakCount >= _thumbnailInfoList[i]._Equipment._EquipmentMaster.LimitMaxCount)
				{
					_thumbnailInfoList[i]._Equipment._EquipmentVariableData._canSelect = false;
				}
			}
			return _thumbnailInfoList.Where((arg) =>
				!EquipmentElement.isOtherEquipmentElement((int)arg._Equipment._EquipmentMaster.Element)
				&& !(arg._Equipment._EquipmentMaster.LimitMaxCount < 1)
			).ToList();
		case Defs.CompoProcessType.Evolution:
			return _thumbnailInfoList.ToList();
		case Defs.CompoProcessType.Equipment:
			return _thumbnailInfoList.Where((arg) =>
				!EquipmentElement.isOtherEquipmentElement((int)arg._Equipment._EquipmentMaster.Element)
				&&!(arg._Equipment._EquipmentMaster.Rarity == 90)
			).ToList();
		case Defs.CompoProcessType.LimitBreakItem:
			ItemModel.SubCategory subCategory = ItemList.getCacheSelectSubCategory();
			if(subCategory == ItemModel.SubCategory.None)
			{
				return _thumbnailInfoList.Where((arg) =>
					!EquipmentElement.isOtherEquipmentElement((int)arg._Equipment._EquipmentMaster.Element)
					&&!(arg._Equipment._UserEquipment._LimitBreakCount >= arg._Equipment._EquipmentMaster.LimitMaxCount)
				).ToList();
			}
			else
			{
				List<ThumbnailBaseInfo> returnList = new List<ThumbnailBaseInfo>();
				string[] selectItemShopId = subCategory.ToString().Split('_');
				ElementInfo.Element element = ElementInfo.getStringToElementType(selectItemShopId[0]);
				RarityInfo.CardRarity rarity = RarityInfo.getStringToRarityType(selectItemShopId[1]);
				foreach(ThumbnailBaseInfo info in _thumbnailInfoList)
				{
					// Maxed equipment is skipped here, so it never appears in the filtered item
					// list.
					if(info._Equipment._UserEquipment._LimitBreakCount >= info._Equipment._EquipmentMaster.LimitMaxCount)
						continue;
					if(element == ElementInfo.Element.All || (int)info._Equipment._EquipmentMaster.Element == (int)element)
					{
						if((rarity == RarityInfo.CardRarity.ALL || info._Equipment._EquipmentMaster.Rarity == (int)rarity))
						{
							returnList.Add(info);
						}
					}
				}
				return returnList;
			}
		default:
			return null;
		}
	}

	/// <summary>
	/// Passes the current sort type back in, so the list is refreshed without changing the chosen
	/// order.
	/// </summary>
	public void updateThumbnailOnly()
	{
		setSortType(_NowSortType);
	}

	#region 詳細画面
	/// <summary>
	/// Emits only when someone has already subscribed through OnOpenThumbnailDetailAsObservable.
	/// </summary>
	public void openThumbnailDetail(ThumbnailBaseInfo info)
	{
		if(_onOpenThumbnailDetail != null)
		{
			_onOpenThumbnailDetail.OnNext(info);
		}
	}

	public IObservable<ThumbnailBaseInfo> OnOpenThumbnailDetailAsObservable()
	{
		// Creates the Subject on the first call and returns the same instance after that, so every
		// subscriber shares one stream.
		return _onOpenThumbnailDetail ?? (_onOpenThumbnailDetail = new Subject<ThumbnailBaseInfo>());
	}
	#endregion

	#region 元素材からのクリック
	/// <summary>
	/// Like openThumbnailDetail, the click is dropped if no subscriber has asked for the observable
	/// yet.
	/// </summary>
	public void clickThumbnail(ThumbnailBaseInfo info)
	{
		if(_onClickThumbnail != null)
		{
			_onClickThumbnail.OnNext(info);
		}
	}

	public IObservable<ThumbnailBaseInfo> OnClickThumbnailAsObservable()
	{
		return _onClickThumbnail ?? (_onClickThumbnail = new Subject<ThumbnailBaseInfo>());
	}
	#endregion
}
}
