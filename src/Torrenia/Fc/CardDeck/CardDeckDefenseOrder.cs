/*
 * Runs the scene for reordering defense positions. On opening it rebuilds the deck model from the
 * DeckListInfo cached under SELECT_DECK, sets up the deck view and shows the currently selected
 * team. The decision button commits the reordering before it returns to the CardDeck scene; cancel
 * returns without committing. On closing, the deck list is written back to the cache. If the model
 * says the next scene needs communication, the cache entry is removed again and the deck-setting
 * API is called before the slide-out animation is awaited.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;
using Extensions;

namespace Torrenia.Fc.CardDeck
{
    /// <summary>
    /// 酒場画面にて使用するデッキの管理クラスです。
    /// </summary>
    public class CardDeckDefenseOrder : MonoBehaviourBase
    {
        [SerializeField]
        private CardDefenseDeckView _deck;

        [SerializeField]
        private ButtonEx _decisionButton;

        [SerializeField]
        private ButtonEx _cancelButton;

        [SerializeField]
        private SlideItem _objSlideItem;

        /// <summary>
        /// A team number is used as an index into this string, so team 0 becomes "A" and team 2
        /// becomes "C". A number of 10 or more makes Substring throw.
        /// </summary>
        private string _teamNumber = "ABCDEFGHIJ";

        /// <summary>
        /// カードデッキモデル。
        /// </summary>
        private CardDeckModel _model = new CardDeckModel();

        /// <summary>
        /// カードデッキモデル、編成通信用の情報を持つクラスです。
        /// </summary>
        private CardDeckModel _modelDefault = new CardDeckModel();

        /// <summary>
        /// 編成画面から酒場に持ってくる数字からアルファベットに変換
        /// </summary>
        private string getNumberToString(int number)
        {
            return _teamNumber.Substring(number, 1);
        }

        /// <summary>
        /// シーン開始時の処理です。
        /// デッキを作成します。
        /// </summary>
        public override IEnumerator openScene()
        {
            // The cache must hold a DeckListInfo under SELECT_DECK, or the cast fails.
            _model.CreateDeckListFromDeckListInfo(((DeckListInfo)Cache.getInstance().get(DefsCache.Card.SELECT_DECK)));
            _deck.initialize(_model);

            // Shows the main-team image only when the team being edited is the main team.
            bool _isActive = _model._nowSelectTeamNumber == _model._mainTeamNumber ? true : false;
            DeckInfo deckList = _model._deckList[_model._nowSelectTeamNumber];

            // The team label is "チーム" plus a letter, for example "チームC" for team number 2.
            _deck.setDeckData("チーム" + getNumberToString(_model._nowSelectTeamNumber), _model._maxDeckCost, _isActive, deckList);

            // The listeners are added each time the scene opens.
            this._decisionButton.onClick.AddListener(() => this.decision());
            this._cancelButton.onClick.AddListener(() => this.cancel());

            yield return true;
        }

        /// <summary>
        /// 戻るボタンを押下した際の処理です。
        /// 編成画面へ遷移します。
        /// </summary>
        private void cancel()
        {
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardDeck);
        }

        /// <summary>
        /// 決定ボタンを押下した際の処理です。
        /// 守備位置を確定させ、編成画面へ遷移します。
        /// </summary>
        private void decision()
        {
            // Copies the temporary positions into the real ones before the transition, so the
            // reordering becomes permanent. Cancel skips this step.
            _deck.changeDefenseOrderToTmpDefenseOrder();
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardDeck);
        }

        /// <summary>
        /// シーンに紐づいたアニメーション開始時の処理です。
        /// 背景のアニメーションを再生します。
        /// </summary>
        public override IEnumerator openAnimation()
        {
            _objSlideItem.animetionInSide();
            yield return true;
        }

        /// <summary>
        /// シーン終了時の処理です。
        /// 通信を行う場合、サーバーに送る情報を持たせます。
        /// </summary>
        /// <param name="nextScene">遷移先のシーン</param>
        public override IEnumerator closeScene(SceneManager.Scenes nextScene)
        {
            // The deck list is cached before the check below, so a scene that needs no
            // communication still gets the edited state back.
            Cache.getInstance().set(DefsCache.Card.SELECT_DECK, _model.getDeckListInfo());

            //次のシーンへ遷移する場合通信を行う。
            if (_model.isCommunicate(nextScene))
            {
                Cache.getInstance().remove(DefsCache.Card.SELECT_DECK);

                //通信の為のシリアライズを行う
                Dictionary<string, object> param = _model.SerializeApiParam(false);

                //守備位置編成API通信を行う
                yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_SET_CARD_DECK, null, param));
            }
            // サムネイルキャッシュのクリア
            CommonObject.Instance._ThumbnailSpriteManager.clear();
            // Waits for as many seconds as animetionOutSide returns before closing finishes.
            yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
        }
    }
}
