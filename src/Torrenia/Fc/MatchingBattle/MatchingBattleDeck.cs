/*
 * Runs the matching battle deck screen: on open it loads the user's cards and equipment, then the
 * deck either from the cache or from the deck-list API, and places the deck view. When the model's
 * main-deck-icon observable fires, the assist popup opens; its decide button sends the deck to the
 * server and reloads the deck list on success. The SD character button loads character data and
 * then opens the full-deck popup. The cached deck is kept only when the next scene is card
 * selection, which lets openScene load it from the cache on return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UniRx;

namespace Torrenia.Fc.MatchingBattle
{
    /// <summary>
    /// マッチングバトル・デッキ画面
    /// </summary>
    public class MatchingBattleDeck : MonoBehaviourBase
    {
        /// <summary>
        /// デッキ親座標
        /// </summary>
        [SerializeField]
        private Transform _deckParentPosition;

        [SerializeField]
        /// <summary>スライドインアウト用アニメーター</summary>
        private Animator _objSlideItem;

        /// <summary>
        /// マッチングデッキビュー
        /// </summary>
        [SerializeField]
        private MatchingBattleDeckView _matchingView;

        /// <summary>
        /// アシストデッキビュー
        /// </summary>
        [SerializeField]
        private AssistDeckView _assistPopup;

        /// <summary>
        /// 全体デッキビュー
        /// </summary>
        [SerializeField]
        private AllDeckView _allDeckPopup;

        /// <summary>
        /// SDキャラクターボタン
        /// </summary>
        [SerializeField]
        private ButtonEx _openSdCharaButton;

        /// <summary>ユーザーカードデッキ</summary>
        private Dictionary<string, object> _userCardDeck;

        /// <summary>
        /// マッチングデッキモデル
        /// </summary>
        private MatchingBattleDeckModel _matchingModel = new MatchingBattleDeckModel();

        /// <summary>
        /// 全体デッキビューモデル
        /// </summary>
        private AllDeckViewModel _allDeckModel = new AllDeckViewModel();

        /// <summary>
        /// 配列が補正を足すと一致するための差分
        /// </summary>
        private readonly int _correctNum = 2;

        public override IEnumerator openScene()
        {
            //スライドの再生を止める
            _objSlideItem.enabled = false;

            initializationButtons();

            // A main-deck-icon event opens the assist popup for the model's current main-deck
            // slot; an assist-deck-icon event closes it.
            _matchingModel.onClickMainDeckIconAsObservable().Subscribe<MatchingDeckParam>(_ =>
            {
                creatStartAssistPopup();
            });

            _matchingModel.onClickAssistDeckIconAsObservable().Subscribe<Unit>(_ =>
            {
                _assistPopup.startCloseAnimation();
            });

            // The deck view reads _matchingDeckList[_mainTeamNumber], so loading has to finish
            // before the view is built.
            yield return StartCoroutine(getMatchingBattleDeckData());

            yield return StartCoroutine(creatMatchingBattleDeckView());

            // Enabled only after the deck view is parented and filled, so the slide plays over a
            // built view.
            _objSlideItem.enabled = true;

            checkAssistPopupOpen(_matchingModel._isAssistPopupOpen);
        }

        /// <summary>
        /// ボタンの処理を設定
        /// </summary>
        private void initializationButtons()
        {
            // The all-deck close button goes straight to that popup's own close animation, while
            // the assist cancel and decide buttons route through this class.
            _assistPopup._CancelButton.onClick.AddListener(OnClickChancelButton);
            _assistPopup._DecideButton.onClick.AddListener(OnClickDecideButton);
            _allDeckPopup._CloseButton.onClick.AddListener(_allDeckPopup.startCloseAnimation);
            _openSdCharaButton.onClick.AddListener(OnClickSdCharaButton);
        }

        /// <summary>
        /// 現在未使用？だるいのでとりあえず他で使えるように残しておく
        /// </summary>
        private void slideOutAnimation()
        {
            if (!_objSlideItem.GetCurrentAnimatorStateInfo(0).IsName("RightCenterOut"))
            {
                _objSlideItem.CrossFade("RightCenterOut", 0f);
            }
        }

        public override IEnumerator closeScene(SceneManager.Scenes nextScene)
        {
            // Keeping the cache when heading to card selection lets getMatchingBattleDeckData load
            // the deck from it on return instead of calling the deck-list API; any other
            // destination drops it.
            if (nextScene != SceneManager.Scenes.CardDeckSelectCard)
            {
                // キャッシュ削除
                Cache.getInstance().remove(DefsCache.Card.SELECT_MATCHING_DECK);
            }

            // スレッド削除
            CommonObject.Instance._ThumbnailSpriteManager.clear();

            yield return true;
        }

        /// <summary>
        /// マッチングバトルデッキ情報の取得
        /// </summary>
        /// <returns></returns>
        private IEnumerator getMatchingBattleDeckData()
        {
            // カード一覧を取得
            ApiResult charaResult = null;
            // Each response is stored in CardCompositionCache and then handed to a model fetch
            // that is started but not awaited, so the next request begins while the model
            // processes the previous result.
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_CARD_LIST, request => charaResult = request));
            CardCompositionCache.setUserCardApiCallResult(charaResult);
            StartCoroutine(_matchingModel.fetchCardInfo(charaResult));

            // 装備一覧を取得
            ApiResult equipResult = null;
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_EQUIPMENT_LIST, request => equipResult = request));
            CardCompositionCache.setUserEquipmentApiCallResult(equipResult);
            StartCoroutine(_matchingModel.fetchEquipmentInfo(equipResult));

            //キャッシュにデータが保存されていれば、それを使う
            if (Cache.getInstance().get(DefsCache.Card.SELECT_MATCHING_DECK) != null)
            {
                // Both branches hand DeSerialize a dictionary, the cached one or the API's _data,
                // so the model is filled the same way either way.
                _matchingModel.DeSerialize((Dictionary<string, object>)Cache.getInstance().get(DefsCache.Card.SELECT_MATCHING_DECK));
            }
            else
            {
                ApiResult callbackDeckList = null;
                yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_MATCHING_BATTLE_CARD_DECK_LIST, request => callbackDeckList = request));
                _matchingModel.DeSerialize(callbackDeckList._data);
            }
        }

        /// <summary>
        /// 一枚目のデッキ画面を生成
        /// </summary>
        /// <returns></returns>
        private IEnumerator creatMatchingBattleDeckView()
        {
            // worldPositionStays false keeps the view's local layout under the new parent rather
            // than preserving its world position.
            _matchingView.transform.SetParent(_deckParentPosition, false);
            _matchingView.setMatchingDeckData(_matchingModel, _matchingModel._matchingDeckList[_matchingModel._mainTeamNumber]);

            yield return null;
        }

        /// <summary>
        /// メインデッキアイコンを押した時
        /// </summary>
        /// <param name="self"></param>
        private void OnClickMainDeckIcon(object self)
        {
            CreateThumbnailNode thumb = self as CreateThumbnailNode;
            // The icon's deck number becomes both the selected number and the main-deck slot that
            // creatStartAssistPopup later reads.
            _matchingModel._selectNumber = thumb._model._deckNumber;
            _matchingModel._numberOnMainDeck = _matchingModel._selectNumber;
            _matchingModel._selectUserCardId = thumb._model.getThumbnailId(ThumbnailId.UserCardId);

            // Team numbers are the slot number shifted by _correctNum, which is 2: selecting slot
            // 0 gives team number 2, slot 3 gives 5.
            _matchingModel._nowSelectTeamNumber = _matchingModel._selectNumber + _correctNum;
            _matchingModel._nowSelectAssistTeamNumber = _matchingModel._selectNumber + _correctNum;
        }

        private void creatStartAssistPopup()
        {
            // Takes the card at slot _numberOnMainDeck of the main team's list, so _mainTeamNumber
            // and _numberOnMainDeck must already index existing entries.
            MatchingDeckParam param = _matchingModel._matchingDeckList[_matchingModel._mainTeamNumber][_matchingModel._numberOnMainDeck];
            _assistPopup.setPopupAssistDeckView(param, _matchingModel);
            _assistPopup.startOpenAnimation();
        }

        private void OnClickDecideButton()
        {
            // The popup starts closing at once while the request runs; the coroutine runs on this
            // component, so it keeps going after the popup closes.
            StartCoroutine(decideDeckParam());
            _assistPopup.startCloseAnimation();
        }

        private void OnClickChancelButton()
        {
            _assistPopup.startCloseAnimation();
        }

        /// <summary>
        /// デッキの情報を送信する
        /// </summary>
        /// <returns></returns>
        private IEnumerator decideDeckParam()
        {
            ApiResult result = null;
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_SET_MATCHING_BATTLE_CARD_DECK, request => result = request, _matchingModel.SerializeApiParam()));

            // Only a successful call with status OK triggers a reload of the deck list; on any
            // other result the model keeps its local state.
            if (result._isSuccess == true && result._processStatus == ApiResult.PROCESS_STATUS.OK)
            {
                yield return StartCoroutine(reGetDeckData());
            }
        }

        private IEnumerator reGetDeckData()
        {
            ApiResult deckList = null;
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_MATCHING_BATTLE_CARD_DECK_LIST, request => deckList = request));
            // Refills the same model from the server's response after a save.
            _matchingModel.DeSerialize(deckList._data);
        }

        /// <summary>
        /// SDキャラ編成ボタンを押した時
        /// </summary>
        private void OnClickSdCharaButton()
        {
            StartCoroutine(startSdCharaPopupAction());
        }

        /// <summary>
        /// SDキャラ編成ポップアップを開く
        /// </summary>
        /// <returns></returns>
        private IEnumerator startSdCharaPopupAction()
        {
            // The SD character data must be loaded into _allDeckModel before the popup opens with
            // it.
            yield return StartCoroutine(getSdCharaData());

            StartCoroutine(_allDeckPopup.startOpenAnimation(_allDeckModel));
        }

        /// <summary>
        /// デッキのSDキャラクターを取得
        /// </summary>
        private IEnumerator getSdCharaData()
        {
            ApiResult result = null;
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_MATCHING_DECK_SD_CHARA_DATA_LIST, a => result = a));

            _allDeckModel.DeSerialize(result._data);
        }

        /// <summary>
        /// アシストポップアップ展開の確認
        /// </summary>
        /// <param name="assistPopupFlg"></param>
        private void checkAssistPopupOpen(bool assistPopupFlg)
        {
            if (assistPopupFlg)
            {
                creatStartAssistPopup();

                // The flag is cleared once the popup is opened, so this run opens it once, and
                // later runs open it only if the flag is set again.
                _matchingModel._isAssistPopupOpen = false;
            }
            else
            {
                return;
            }
        }
    }
}
