/*
 * Builds and sorts the list of card thumbnails a player can pick for a deck slot.
 * FetchThumbnailInfos parses the user card list, drops material and rarity-90 cards, and then,
 * depending on a cached scene name, sets each card's selectability and in-use flag against either
 * the normal deck read from cache or the matching-battle decks deserialized from cache. Both paths
 * finish with sort(), which orders into a second array that GetThumbnailListInfos cuts into rows
 * of six. setDeckModel must be called before fetching. Clicks and detail requests go out through
 * subjects that exist only once someone has asked for the observable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torrenia.Fc.MatchingBattle;
using Torrenia.Fc.Sort;
using Torrenia.Fc.Test.Card;
using Torrenia.Fc.Test.Thumbnail;
using UnityEngine;
using UniRx;

namespace Torrenia.Fc.CardDeck
{
  public class CardDeckSelectModel : CardSortModel
  {
    /// <summary>
    /// Every fetched card that passed the filter, in server order; selectability and in-use flags
    /// are written onto these objects.
    /// </summary>
    private ThumbnailBaseInfo[] _thumbnailInfoList;

    /// <summary>
    /// The same objects reordered by sort(); GetThumbnailListInfos reads only this array, so it is
    /// empty-safe only after sort() has run.
    /// </summary>
    private ThumbnailBaseInfo[] _afterSortThumbnailInfoList;

    private Subject<ThumbnailBaseInfo> _onOpenThumbnailDetail;

    private Subject<ThumbnailBaseInfo> _onClickThumbnail;

    private CardDeckModel _cardDeckModel;

    private MatchingBattleDeckModel _matchingModel;

    private Defs.CardType _cardType;

    public Defs.CardType _CardType { get { return _cardType; } }

    public void setDeckModel(CardDeckModel model, MatchingBattleDeckModel matchingModel)
    {
      _cardDeckModel = model;
      _matchingModel = matchingModel;
    }

    /// <summary>
    /// サムネイル用の情報を作成し、作成した情報群をソートする
    /// </summary>
    public IEnumerator FetchThumbnailInfos(ApiResult result)
    {
      CommonObject.Instance._ThumbnailSpriteManager.initialize();
      initialize(_cardType);

      string key = DefsJsonKey.Thumbnail.USER_CARD_LIST;
      List<Dictionary<string, object>> listJson = JsonObject.GetListJsonDicForKey(result._data, key);
      List<ThumbnailBaseInfo> afterInfo = new List<ThumbnailBaseInfo>();

      foreach (Dictionary<string, object> json in listJson)
      {
        ThumbnailBaseInfo one = new ThumbnailBaseInfo();
        one.setUserCardInformation(json);
        // In matching-battle mode every card's in-use flag is reset here, because
        // InfosToMatchingDeckInfos recomputes it from the matching decks.
        if ((string)Cache.getInstance().get(DefsCache.MatchingBattle.SELECT_MATCHING_DECK) == SceneManager.Scenes.MatchingBattleDeck.ToString())
        {
          one._Card._UserCard.changeUseFlg(false);
        }
        // Skipped cards never enter either array, so they are never shown.
        if (one._Card._CardMaster.IsMaterial > 0 || one._Card._CardMaster.Rarity == 90) continue;
        afterInfo.Add(one);
      }
      _thumbnailInfoList = afterInfo.ToArray();
      if ((string)Cache.getInstance().get(DefsCache.MatchingBattle.SELECT_MATCHING_DECK) == SceneManager.Scenes.MatchingBattleDeck.ToString())
      {
        _matchingModel._isFromMatchingBattle = true;
        // The matching model receives the filtered list before the matching decks are read back
        // from cache.
        yield return _matchingModel.setCardInfo(afterInfo);
        yield return InfosToMatchingDeckInfos();
      }
      else
      {
        yield return InfosToDeckInfos();
      }
    }

    private IEnumerator InfosToDeckInfos()
    {
      _cardDeckModel.CreateDeckListFromDeckListInfo((DeckListInfo)Cache.getInstance().get(DefsCache.Card.SELECT_DECK));
      int nowDeck = _cardDeckModel.getDeckListInfo()._NowSelectDeck;
      CardDeckInfo[] selectDeckInfo = _cardDeckModel.getDeckListInfo()._getDeckInfoList[nowDeck]._getInfoList;
      // This path only ever sets _canSelect to false; it never sets it back to true.
      for (int i = 0; _thumbnailInfoList.Count() > i; i++)
      {
        // Adds back the cost of the card in the slot being replaced. Example: max 50, deck 45,
        // slot card 8 gives 50 - 45 + 8 = 13, so a cost-14 card is disabled and a cost-13 card
        // stays selectable.
        int leftDeckCost = _cardDeckModel._maxDeckCost - _cardDeckModel._selectDeckCost + _cardDeckModel.getDeckListInfo()._SelectCardInfo._Card._CardMaster.Cost;
        //selectキャラだった時も必要
        if (_thumbnailInfoList[i]._Card._CardMaster.Cost > leftDeckCost)
        {
          //使用不可能
          _thumbnailInfoList[i]._Card._CardVariableData._canSelect = false;
        }
        //3rdURは出来ない
        if (_thumbnailInfoList[i]._Card._CardMaster.Rarity == 90)
        {
          //使用不可能
          _thumbnailInfoList[i]._Card._CardVariableData._canSelect = false;
        }
        //すでに選んでいるキャラ
        if (_cardDeckModel._selectUserCardId == _thumbnailInfoList[i]._Card._UserCard._UserCardId)
        {
          //使用不可能
          _thumbnailInfoList[i]._Card._CardVariableData._canSelect = false;
        }
        // Cleared first, then set only if the card appears in the currently selected deck, so
        // cards used only in other decks show as unused.
        _thumbnailInfoList[i]._Card._UserCard.changeUseFlg(false);
        foreach (CardDeckInfo data in selectDeckInfo)
        {
          //同じキャラがいたらフラグを成立させる
          if (data._ThumbnailBaseInfo._Card._UserCard._UserCardId == _thumbnailInfoList[i]._Card._UserCard._UserCardId)
          {
            _thumbnailInfoList[i]._Card._UserCard.changeUseFlg(true);
          }
        }
      }
      sort();
      yield return null;
    }

    private IEnumerator InfosToMatchingDeckInfos()
    {
      _matchingModel._isFromMatchingBattle = true;
      _matchingModel.DeSerialize((Dictionary<string, object>)Cache.getInstance().get(DefsCache.Card.SELECT_MATCHING_DECK));

      // Any card present in any matching deck is flagged in use; empty slots with no card info are
      // skipped.
      foreach (KeyValuePair<int, List<MatchingDeckParam>> oneDeckList in _matchingModel._matchingDeckList)
      {
        foreach (MatchingDeckParam one in oneDeckList.Value)
        {
          for (int count = 0; _thumbnailInfoList.Length > count; count++)
          {
            if (one._cardInfo != null && _thumbnailInfoList[count]._Card._UserCard._UserCardId == one._cardInfo._Card._UserCard._UserCardId) _thumbnailInfoList[count]._Card._UserCard.changeUseFlg(true);
          }
        }
      }

      for (int i = 0; _thumbnailInfoList.Count() > i; i++)
      {
        //他のデッキで使用されていた場合使用不可にする
        for (int j = 0; _matchingModel._matchingDeckList[_matchingModel._mainTeamNumber].Count() > j; j++)
        {
          //コスト変更
          if (_matchingModel._mainTeamNumber == _matchingModel._nowSelectTeamNumber)
          {
            Lg.d("残りコスト:" + (_matchingModel._maxCost - (_matchingModel._deckCost - _matchingModel._selectCharaCost)) + " = _maxCost:" + _matchingModel._maxCost + " - (_deckCost: " + (_matchingModel._deckCost) + " - _selectCharaCost:" + (_matchingModel._selectCharaCost) + ")");
            // Remaining cost is max minus the deck cost without the slot's current card. Example:
            // max 60, deck 55, selected card 10 gives 60 - (55 - 10) = 15, so cost 15 is allowed
            // and 16 is not.
            if (_thumbnailInfoList[i]._Card._CardMaster.Cost <= _matchingModel._maxCost - (_matchingModel._deckCost - _matchingModel._selectCharaCost))
            {
              _thumbnailInfoList[i]._Card._CardVariableData._canSelect = true;
            }
            else
            {
              _thumbnailInfoList[i]._Card._CardVariableData._canSelect = false;
            }
          }
          else if (_thumbnailInfoList[i]._Card._UserCard._UserCardId == _matchingModel._matchingDeckList[_matchingModel._mainTeamNumber][j]._userCardId)
          {
            _thumbnailInfoList[i]._Card._CardVariableData._canSelect = false;
          }
        }
		//3rdURガチャの場合、レアリティ90使用不可能
		if (_thumbnailInfoList[i]._Card._CardMaster.Rarity == 90)
		{
		  _thumbnailInfoList[i]._Card._CardVariableData._canSelect = false;
		}
      }
      sort();
      yield return null;
    }

    public ThumbnailBaseListInfo[] GetThumbnailListInfos()
    {
      List<ThumbnailBaseListInfo> listInfos = new List<ThumbnailBaseListInfo>();
      // The index a advances inside the inner loop, so each pass takes up to six cards. Example:
      // 14 cards give rows of 6, 6 and 2; zero cards give an empty array.
      for (int a = 0; _afterSortThumbnailInfoList.Length > a;)
      {
        List<ThumbnailBaseInfo> one = new List<ThumbnailBaseInfo>();
        int iMax = 6;
        for (int i = 0; iMax > i; i++)
        {
          if (_afterSortThumbnailInfoList.Length <= a)
          {
            break;
          }
          one.Add(_afterSortThumbnailInfoList[a]);
          a++;
        }
        ThumbnailBaseListInfo info = new ThumbnailBaseListInfo();
        info.setInfo(one.ToArray());
        listInfos.Add(info);
      }
      return listInfos.ToArray();
    }

    /// <summary>
    /// サムネイル群ソートする
    /// </summary>
    public override void sort()
    {
      // Works on a list copy of the fetched cards; only in-use card names are logged before
      // ordering.
      List<Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo> selectinfos = _thumbnailInfoList.ToList();

      foreach (ThumbnailBaseInfo info in selectinfos)
      {
        if (info._Card._CardVariableData._isUseFlg)
        {
          Lg.d(info._Card._CardMaster.Name);
        }
      }

      // Cards with equal sort value fall back to ascending card id in both directions, keeping the
      // order stable between sorts.
      if(!_IsDescending){
        _afterSortThumbnailInfoList = selectinfos
            .OrderBy(x => Torrenia.Fc.Test.Card.CardSort.getSortToInt(_NowSortType, x._Card))
            .ThenBy(x=>x._Card._CardMaster.CardId).ToArray();
      }else{
        _afterSortThumbnailInfoList = selectinfos
            .OrderByDescending(x => Torrenia.Fc.Test.Card.CardSort.getSortToInt(_NowSortType, x._Card))
            .ThenBy(x=>x._Card._CardMaster.CardId).ToArray();
      }
    }

    public void openThumbnailDetail(ThumbnailBaseInfo info)
    {
      // Emits only if a subscriber already requested the observable; otherwise the event is
      // dropped.
      if (_onOpenThumbnailDetail != null)
      {
        _onOpenThumbnailDetail.OnNext(info);
      }
    }

    public IObservable<ThumbnailBaseInfo> OnOpenThumbnailDetailAsObservable()
    {
      // Creates the subject on first request and returns that same instance afterwards, so all
      // subscribers share one stream.
      return _onOpenThumbnailDetail = _onOpenThumbnailDetail ?? new Subject<ThumbnailBaseInfo>();
    }

    public void clickThumbnail(ThumbnailBaseInfo info)
    {
      if (_onClickThumbnail != null)
      {
        _onClickThumbnail.OnNext(info);
      }
    }

    public IObservable<ThumbnailBaseInfo> OnClickThumbnailAsObservable()
    {
      return _onClickThumbnail = _onClickThumbnail ?? new Subject<ThumbnailBaseInfo>();
    }
  }
}
