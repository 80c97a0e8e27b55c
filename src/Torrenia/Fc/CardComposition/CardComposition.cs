/*
 * Runs the card or equipment composition screen. openScene reads the process type and card type
 * from CardCompositionCache, fetches the matching list from the server, and builds the thumbnail
 * infos, sort options and scroll before sliding the panel in. Tapping a selectable thumbnail
 * caches the list result and the chosen id, then either pushes the next scene or, for limit break
 * with an item, opens a popup whose OK sends the limit-break request. Long-press opens the card or
 * equipment detail window. The handlers read fields that openScene sets, so openScene must run
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc.CardComposition;
using Torrenia.Fc.CardCompositionMaterial;
using Torrenia.Fc.Card.CardDetailWindow;
using Torrenia.Fc.Sort; 
using Torrenia.Fc.Test.Thumbnail;
using static Torrenia.Fc.Test.Card.CardSort;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Torrenia.Fc.CardComposition
{
public class CardComposition : MonoBehaviourBase {

    [SerializeField]
    private CardCompositionThumbnailScrollView _thumbnailScrollView;

    [SerializeField]
    private Fc.Sort.CardSort _sort;

    [SerializeField]
    private Fc.Card.CardDetailWindow.CardDetailWindow _detailWindow;

    [SerializeField]
    private SlideItem _objSlideItem; 

    [SerializeField]
    private EquipmentDetailWindow _equipmentDetailWindow; 

    [SerializeField]
    private CardCompositionMaterialPopup _popup; 

    [SerializeField]
    private ButtonEx _changeItemList;

    [SerializeField]
    private Text _emptyText;

    private CardCompositionModel _model;

    private ApiResult _userCardApiResult;

    private Defs.CardType _cardType;

    private Defs.CompoProcessType _compoProcessType;

    private ApiResult _userEquipmentApiResult;

    private int _selectUserCardId;

    /// <summary>
    /// Set on the first OK tap so later taps send no further limit-break request; nothing in this
    /// class resets it.
    /// </summary>
    private bool isLimitBreakNow;

    public override IEnumerator openScene()
    {
        // コンポ画面の種類を取得する
        _compoProcessType = CardCompositionCache.getCompoProcessType();

        // The card type decides which API, cache keys, detail window and back-button target are
        // used.
        _cardType = CardCompositionCache.getCardType();

        // The back-button target depends on both types, so this call must follow reading them.
        changeSceneName();

        // The tutorial filter step runs only for equipment screens or for card equipping.
        if (_cardType == Defs.CardType.Equipment || (_cardType == Defs.CardType.Card && _compoProcessType == Defs.CompoProcessType.Equipment)) {
            yield return StartCoroutine(SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial()); 
        }

        SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);

        if (_cardType == Defs.CardType.Equipment) {
            // Only equipment screens replace the empty text; card screens keep whatever the Text
            // component already holds.
            _emptyText.text = "グラシュを所持していません";
        }

        _model = new CardCompositionModel(_compoProcessType, _cardType);
        // Card+Evolution uses GET_CARD_EVOLUTION_LIST and other card processes use
        // GET_USER_CARD_LIST; equipment chooses between its evolution list and its plain list the
        // same way.
        string api = string.Empty;
        if (_cardType == Defs.CardType.Card) {
            api = (_compoProcessType == Defs.CompoProcessType.Evolution)
                           ? Api.Url.GET_CARD_EVOLUTION_LIST
                           : Api.Url.GET_USER_CARD_LIST;
        } else {
            api = (_compoProcessType == Defs.CompoProcessType.Evolution)
                           ? Api.Url.GET_USER_EQUIPMENT_EVO_LIST
                           : Api.Url.GET_USER_EQUIPMENT_LIST;
        }

		// Filled by the request's completion delegate and read only after the coroutine returns.
		ApiResult callback = null;

        // ユーザーカードのリストをAPIで取得する
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
				api, (ApiResult result) => {
			callback = result;
		}));

        // Stored for both types, though clickThumbnail reads it only for cards.
        _userCardApiResult = callback;

        if (_cardType == Defs.CardType.Card) {
            CardCompositionCache.setUserCardApiCallResult(callback);
        } else {
            _userEquipmentApiResult = callback;
            CardCompositionCache.setUserEquipmentApiCallResult(callback);
        }

        // カードサムネイルの情報の取得
        SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();
        // The loading indicator started just above stays up until the sort, scroll and popup are
        // ready.
        yield return StartCoroutine(_model.FetchThumbnailInfos(callback));

        // The windows are prepared before the long-press handler that opens them is subscribed.
        _detailWindow.Initialize(false);
        _equipmentDetailWindow.initialize(false);

        _model.OnClickThumbnailAsObservable().Subscribe(x => {
            clickThumbnail(x);
        });

        _model.OnOpenThumbnailDetailAsObservable().Subscribe(x => {
            longPressThumbnail(x);
        });

        // Equipment screens pass the equipment sort list; card screens pass null.
        yield return StartCoroutine(_sort.setModel(_model, _cardType != Defs.CardType.Card ? _sort._equipmentSortList : null));

        // 限界突破の場合はソートボタンを非活性
        if (_model._CompoProcessType == Defs.CompoProcessType.LimitBreak || _model._CompoProcessType == Defs.CompoProcessType.LimitBreakItem) {
            _sort.SetActiveButton(false);
        }

        // Waits until the scroll has built its rows.
        yield return _thumbnailScrollView.Initialize(_model).ToYieldInstruction();

        // The item-list button appears only for LimitBreak or LimitBreakItem and never on
        // equipment screens. For example, Card+LimitBreakItem shows it, while Equipment+LimitBreak
        // hides it.
        bool isActiveItemList = (_model._CompoProcessType == Defs.CompoProcessType.LimitBreak || _model._CompoProcessType == Defs.CompoProcessType.LimitBreakItem);
        _changeItemList.gameObject.SetActive(isActiveItemList);
        if (_cardType == Defs.CardType.Equipment) {
            _changeItemList.gameObject.SetActive(false);
        }

        _changeItemList.onClick.AddListener(changeItemList);

        // The popup is wired only here, and clickThumbnail opens it only for this same process
        // type.
        if (_model._CompoProcessType == Defs.CompoProcessType.LimitBreakItem) {

            CardCompositionMaterial.CardCompositionMaterialModel materialModel = new CardCompositionMaterial.CardCompositionMaterialModel(Defs.CompoProcessType.LimitBreakItem, _cardType);
            _popup.setModel(materialModel);

            // OK goes through cardLimitBreakApi so that repeated taps are ignored.
            _popup.SetOkButtonAction(() => cardLimitBreakApi());
            _popup._CloseButton.onClick.AddListener(delegate {
                _popup.startCloseAnimation(false);
            });
        }

        SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();

        _objSlideItem.animetionInSide();

        // One frame passes before polling _isPlayAnimation; the scroll reloads after the slide
        // ends.
        yield return null;
        while (_objSlideItem._isPlayAnimation) {
            yield return null;
        }
        _thumbnailScrollView.Reload();
    }

    public override IEnumerator closeScene(SceneManager.Scenes nextScene)
    {
        // Waits for the duration that animetionOutSide returns, then releases sprites, windows and
        // model data.
        yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
        CommonObject.Instance._ThumbnailSpriteManager.clear();
        _detailWindow.Clear();
        _equipmentDetailWindow.clear();
        _model.clear();
    }


    private void longPressThumbnail(ThumbnailBaseInfo info)
    {
        if (_cardType == Defs.CardType.Card) {
            StartCoroutine(_detailWindow.OpenDetailWindow(info));
        } else {
            StartCoroutine(_equipmentDetailWindow.openDetailWindow(info));
        }
    }

    /// <summary>
    /// Null infos and unselectable items return early, before anything is cached.
    /// </summary>
    private void clickThumbnail(ThumbnailBaseInfo info)
    {
        if (info == null) {
            return;
        }

        if (_cardType == Defs.CardType.Card) {
            if (!info._Card._CardVariableData._canSelect) {
                return;
            }
            // Stores the list result and selected id for the scene pushed next.
            Cache.getInstance().set(DefsCache.CardCompo.USER_CARD_API_CALL_RESULT, _userCardApiResult);
            Cache.getInstance().set(DefsCache.CardCompo.SELECT_USER_CARD_ID, info._Card._UserCard._UserCardId);
        } else {
            if (!info._Equipment._EquipmentVariableData._canSelect) {
                return;
            }
            Cache.getInstance().set(DefsCache.CardCompo.USER_EQUIPMENT_API_RESULT, _userEquipmentApiResult);
            Cache.getInstance().set(DefsCache.CardCompo.SELECT_USER_EQUIPMENT_ID, info._Equipment._UserEquipment._UserEquipmentId);
        }

        // Evolution opens CardEvolution and Equipment opens Equipment. LimitBreakItem stays here
        // with the popup. PowerUp, PowerUpDx and LimitBreak open CardCompositionMaterial.
        if (_compoProcessType == Defs.CompoProcessType.Evolution) {
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardEvolution);
        } else if (_compoProcessType == Defs.CompoProcessType.Equipment) {
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Equipment);
        } else {
            if (_compoProcessType == Defs.CompoProcessType.LimitBreakItem) {
                // Kept as the "base" parameter of the limit-break request.
                _selectUserCardId = _cardType == Defs.CardType.Card 
                    ? info._Card._UserCard._UserCardId 
                : info._Equipment._UserEquipment._UserEquipmentId;
                _popup.startOpenAnimation(new ThumbnailBaseInfo[] { info });
            } else {
                SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardCompositionMaterial);
            }
        }
    }

    /// <summary>
    /// リミットブレイクの場合のターゲットキャラ変更
    /// </summary>
    private void changeItemList()
    {
        // Opens the item list on the limit-break category and records this scene as the one to
        // return to.
        ItemList.setCacheSelectCategorys(ItemModel.Category.LIMITBREAK);
        Cache.getInstance().set(DefsCache.BackScene.BACK_SCENE, SceneManager.Scenes.CardComposition);
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.ItemList);
    }

    /// <summary>
    /// 戻るボタンの遷移先の名称を変更する
    /// </summary>
    /// <returns>void</returns>
    private void changeSceneName() {
        // PowerUp and Equipment share a back target, as do LimitBreak and LimitBreakItem. Unlisted
        // process types leave the button unchanged, and equipment screens always use
        // EquipmentComposition.
        if (_cardType == Defs.CardType.Card) {
            switch (_compoProcessType) {
                case Defs.CompoProcessType.PowerUp:
                    SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName(BackSceneButton.SceneNames.CardComposition);
                break;
                case Defs.CompoProcessType.PowerUpDx:
                    SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName(BackSceneButton.SceneNames.CardCompositionDx);
                break;
                case Defs.CompoProcessType.LimitBreak:
                    SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName(BackSceneButton.SceneNames.CardCompositionLimitBreack);
                break;
                case Defs.CompoProcessType.Evolution:
                    SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName(BackSceneButton.SceneNames.CardCompositionEvolution);
                break;
                case Defs.CompoProcessType.Equipment:
                    SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName(BackSceneButton.SceneNames.CardComposition);
                break;
                case Defs.CompoProcessType.LimitBreakItem:
                    SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName(BackSceneButton.SceneNames.CardCompositionLimitBreack);
                break;
            }
        } else {
            SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName(BackSceneButton.SceneNames.EquipmentComposition);
        }
    }

    private void cardLimitBreakApi() {
        if(isLimitBreakNow){
            Lg.d("限界突破なう");
            return;
        }
        isLimitBreakNow = true;
        StartCoroutine(cardLimitBreakApiInternal());
    }

    private IEnumerator cardLimitBreakApiInternal()
    {
        
        // The cast requires an int to be stored under DefsCache.UseItem.ID before OK is tapped.
        Dictionary<string, object> param = new Dictionary<string, object>(){
            {"base", _selectUserCardId},
            {"mtrl", (int)Cache.getInstance().get(DefsCache.UseItem.ID)}
        };

        ApiResult callback = null;
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(
            Api.Url.EXE_USE_ITEM_LIMITBREAK, (ApiResult result) => {
            callback = result;
        }, param));

        // Master data and the result are cached only when the status is OK. The transition below
        // happens whatever the status.
        if (callback._apiStatus == ApiResult.STATUS.OK) {
            CacheMasterDataManager.setCardRelatedMasterDataList(callback._data);
            Cache.getInstance().set(DefsCache.ApiResultData.CARD_COMPOSITION_RESULT, callback._data);
        }

        // Hides the menu, closes the popup, pushes the limit-break animation scene, then refreshes
        // user information.
        SceneManager.Instance.slideOutMainMenu(true, true);
        _popup.startCloseAnimation(false);

        SceneManager.Instance.pushScene(SceneManager.Scenes.CardLimitBreackAnim);

        yield return StartCoroutine(SceneManager.Instance.userInformationApi());
    }


}
}
