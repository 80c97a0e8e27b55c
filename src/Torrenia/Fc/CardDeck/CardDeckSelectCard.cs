/*
 * Runs a card-picking screen. On open it fetches the user's card list, hands it to a
 * CardDeckSelectModel bound to both the normal deck model and the matching-battle deck model,
 * routes the model's click and detail streams to the press handlers, and prepares sort, scroll
 * view and detail window before sliding the panel in. A short press on a selectable card caches
 * the changed deck and pushes either the matching-battle deck scene or the card deck scene; a long
 * press opens the detail window. On close it either drops the cached matching selection or, when
 * the deck model reports the next scene needs it, sends the deck to the server, then clears cache
 * keys and waits for the slide-out.
 */
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc.MatchingBattle;
using Torrenia.Fc.Sort;
using Torrenia.Fc.Test.Thumbnail;
using Torrenia.Fc.Card.CardDetailWindow;
using UnityEngine;
using UniRx;

namespace Torrenia.Fc.CardDeck
{
  public class CardDeckSelectCard : MonoBehaviourBase
  {
    private UserCardModelManager _userCardModelManager;

    private CardDeckSelectModel _cardDeckSelectModel;

    [SerializeField]
    private CardDeckScrollView _thumbnailScrollView;

    [SerializeField]
    private SlideItem _objSlideItem;

    [SerializeField]
    private Fc.Sort.CardSort _sort;

    [SerializeField]
    private CreateNodeList _objCreateList;

    [SerializeField]
    private Fc.Card.CardDetailWindow.CardDetailWindow _detailWindow;

    private CardDeckModel _model = new CardDeckModel();

    private MatchingBattleDeckModel _matchingModel = new MatchingBattleDeckModel();

    public override IEnumerator openScene()
    {
      SceneManager.Instance.slideInMainMenu(true, true);
      ApiResult callback = null;
      // The lambda stores the response in callback; yielding on the coroutine means callback is
      // filled before FetchThumbnailInfos reads it.
      yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_USER_CARD_LIST, (result) => { callback = result; }));
      _cardDeckSelectModel = new CardDeckSelectModel();
      // Must run before FetchThumbnailInfos, which writes to both deck models.
      _cardDeckSelectModel.setDeckModel(_model, _matchingModel);
      yield return StartCoroutine(_cardDeckSelectModel.FetchThumbnailInfos(callback));
      Loading.Instance._getApiLoading.startLoading();
      // Asking for the observables creates the model's subjects; until then clickThumbnail and
      // openThumbnailDetail emit nothing.
      _cardDeckSelectModel.OnClickThumbnailAsObservable().Subscribe(x =>
      {
        OnShortPressIcon(x);
      });
      _cardDeckSelectModel.OnOpenThumbnailDetailAsObservable().Subscribe(x =>
      {
        OnLongPressedIcon(x);
      });
      yield return StartCoroutine(_sort.setModel(_cardDeckSelectModel, null));
      yield return _thumbnailScrollView.Initialize(_cardDeckSelectModel).ToYieldInstruction();
      _detailWindow.Initialize(false);
      Loading.Instance._getApiLoading.endLoading();
      _objSlideItem.animetionInSide();

      // Waits one frame, then polls until the slide-in animation flag clears, so Reload runs on
      // the settled layout.
      yield return null;
      while (_objSlideItem._isPlayAnimation)
      {
        yield return null;
      }

      _thumbnailScrollView.Reload();
    }

    public override IEnumerator closeScene(SceneManager.Scenes nextScene)
    {
      // The matching-battle path never calls the deck-save API; only the normal deck path does,
      // and only when isCommunicate approves the next scene.
      if (_matchingModel._isFromMatchingBattle)
      {
        //　アシスト確認が無いなら削除する
        if (!_matchingModel._isAssistPopupOpen)
        {
          Cache.getInstance().remove(DefsCache.MatchingBattle.SELECT_MATCHING_DECK);
        }
      }
      else if (_model.isCommunicate(nextScene))
      {
        Dictionary<string, object> param = _model.SerializeApiParam(false);
        yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.EXE_SET_CARD_DECK, null, param));
      }
      Cache.getInstance().remove(DefsCache.BackScene.BACK_SCENE);
      Cache.getInstance().remove(DefsCache.MatchingBattle.SELECT_MATCHING_DECK);
      // animetionOutSide starts the slide-out and returns its length in seconds, used as the wait.
      yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
    }

    public void OnLongPressedIcon(ThumbnailBaseInfo info)
    {
      StartCoroutine(_detailWindow.OpenDetailWindow(info));
    }

    public void OnShortPressIcon(ThumbnailBaseInfo info)
    {

      if (info != null)
      {
        // Cards marked not selectable by the model ignore the press without feedback.
        if (info._Card._CardVariableData._canSelect)
        {
          if (_matchingModel._isFromMatchingBattle)
          {
            // Stores the change in the matching model, flags the assist popup as open so
            // closeScene keeps the cached selection, and caches the serialized model for the scene
            // being pushed.
            _matchingModel.changeDeck(info._Card._UserCard._UserCardId);
            _matchingModel._isAssistPopupOpen = true;
            Cache.getInstance().set(DefsCache.Card.SELECT_MATCHING_DECK, _matchingModel.Serialize());
            SceneManager.Instance.pushScene(SceneManager.Scenes.MatchingBattleDeck);
          }
          else
          {
            // changeDeck is started as a coroutine, but the deck info is cached and the scene
            // pushed in the same frame, not after it finishes.
            StartCoroutine(_model.changeDeck(info));
            Cache.getInstance().set(DefsCache.Card.SELECT_DECK, _model.getDeckListInfo());
            SceneManager.Instance.pushScene(SceneManager.Scenes.CardDeck);
          }
        }
      }
      else
      {
        Lg.d("まだThumbnailBaseInfoのデータが格納されていません");
      }
    }
  }
}
