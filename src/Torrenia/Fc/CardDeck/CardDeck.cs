using System.Collections;
using UnityEngine;

namespace Torrenia.Fc.CardDeck
{
    /// <summary>
    /// チーム編成画面のルートです。
    /// The deck comes from the server's team list, or from the cache when the card select or defense
    /// order scene hands back the edited deck.
    /// </summary>
    public class CardDeck : MonoBehaviourBase
    {
        [SerializeField]
        private CardDeckView _view;

        [SerializeField]
        private SlideItem _objSlideItem;

        private CardDeckModel _model = new CardDeckModel();

        public override IEnumerator openScene()
        {
            SceneManager.Instance.slideInMainMenu(true, true);
            // Equipment is read first, so both ways of building the deck can attach it to the cards.
            ApiResult equipResult = null;
            yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_USER_EQUIPMENT_LIST, (result) => { equipResult = result; }));
            yield return StartCoroutine(_model.FetchUserEquipmentInfo(equipResult));

            DeckListInfo deckListInfo = Cache.getInstance().get(DefsCache.Card.SELECT_DECK) as DeckListInfo;
            if (deckListInfo != null)
            {
                _model.CreateDeckListFromDeckListInfo(deckListInfo);
            }
            else
            {
                ApiResult callback = null;
                yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_CARD_DECK_LIST, (result) => { callback = result; }));
                // The team list holds the user's cards, which must be read before the teams refer to them.
                yield return StartCoroutine(_model.FetchUserCardInfo(callback));
                _model.DeSerialize(callback._data);
            }

            yield return StartCoroutine(_view.setModel(_model));
            yield return StartCoroutine(_view.viewInitialze());
        }

        public override IEnumerator openAnimation()
        {
            _objSlideItem.animetionInSide();
            yield return true;
        }

        /// <summary>
        /// Leaving the deck scenes saves the deck and drops the cached copy; moving between them keeps it.
        /// </summary>
        public override IEnumerator closeScene(SceneManager.Scenes nextScene)
        {
            if (_model.isCommunicate(nextScene))
            {
                Cache.getInstance().remove(DefsCache.Card.SELECT_DECK);
                yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.EXE_SET_CARD_DECK, null, _model.SerializeApiParam(false)));
            }
            yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
        }
    }
}
