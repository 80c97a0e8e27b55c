/*
 * Runs the equipment screen for one selected card. On open it fetches the user's equipment list
 * and caches it as master and user data, then finds the base card in the cached card list by its
 * user card id. It hands both to an EquipmentModel, which builds, flags and sorts the thumbnails.
 * Taps and long presses come back from the model as observables: a tap toggles a single selection,
 * refreshes the stat preview and recomputes the button state, and a long press opens the detail
 * window. The button state decides what equippedApi sends when the popup's OK is pressed, after
 * which the scene moves to card composition.
 */
using Torrenia.Fc.Card;
using Torrenia.Fc.Card.CardDetailWindow;
using Torrenia.Fc.Sort;
using Torrenia.Fc.Thumbnail;
using Torrenia.Fc.Test.Thumbnail;
using ThumbnailBaseInfo = Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo;
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Equipment
{
    /** 装備画面クラス. */
    public class Equipment : MonoBehaviourBase
    {
        /** 装備ポップアップクラス. */
        [SerializeField]
        private EquipmentPopup _popup;
        /** スライドアイテム. */
        [SerializeField]
        private SlideItem _objSlideItem;
        /** 装備スクロールビュー. */
        [SerializeField]
        private EquipmentThumbnailScrollView _thumbnailScrollView;
        /** ソートクラス. */
        [SerializeField]
        private Fc.Sort.CardSort _sort;
        /** 戦士用サムネイルビュークラス. */
        [SerializeField]
        private EquippedBaseCardThumbnailView _baseThumbnailView;
        /** 戦士用詳細窓クラス. */
        [SerializeField]
        private EquipmentDetailWindow _detailWindow;
        /**< 装備ボタン. */
        [SerializeField]
        private ButtonEx _equippedButton;
        /**< 装備ボタンイメージ. */
        [SerializeField]
        private Image _equippedButtonImage;
        /**< 装備ボタンテキスト. */
        [SerializeField]
        private Text _equippedButtonText;
        /** カードモデル. */
        private EquipmentModel _equipmentModel;
        /** 装備戦士情報. */
        private EquippedCardModel _equippedCardModel = new EquippedCardModel();
        /** 戦士情報. */
        private ApiResult _userCardApiResult;
        /** 装備状態. */
        private EquippedButtonType _equippedButtonType;
        /** 選択したサムネイル情報. */
        private ThumbnailBaseInfo _selectThumbnailInfo;
        /** 装備戦士情報. */
        private ThumbnailBaseInfo _baseCardInfo = new ThumbnailBaseInfo();
        /**
         * 装備ボタンの状態を返す.
         * @return _equippedButtonType
         */
        public EquippedButtonType _EquippedButtonType
        {
            // Written only by changeEquippedButtonUI, so it reflects the selection as of the last
            // tap or scene open.
            get { return _equippedButtonType; }
        }
        /**
         * 選択したサムネイル情報を返す.
         * @return _selectThumbnailInfo
         */
        public ThumbnailBaseInfo _SelectThumbnailInfo
        {
            // Null while nothing is selected; clickThumbnail sets and clears it.
            get { return _selectThumbnailInfo; }
        }
        /** 装備ボタンの状態. */
        public enum EquippedButtonType
        {
            /// <summary>
            /// No selection, so the button is gray and disabled.
            /// </summary>
            None,
            /// <summary>
            /// The selected equipment is not the one set on the base card, and its set card id is
            /// not positive.
            /// </summary>
            Equipped,
            /// <summary>
            /// The selected equipment is the one already set on the base card; the label offers
            /// removal, and equippedApi sends card id 0.
            /// </summary>
            Change,
            /// <summary>
            /// The selected equipment differs from the base card's and already has a positive set
            /// card id.
            /// </summary>
            Remove
        }
        /** 装備ポップアップのキー. */
        private enum PopupKey
        {
            Confirmation
        }
        /** シーン開始. */
        public override IEnumerator openScene()
        {
            CardCompositionCache.setCompoProcessType(Defs.CompoProcessType.Equipment);
            SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial();
            SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);
            
            ApiResult userEquipmentApiResult = null;
            // The request coroutine is awaited so the callback has filled userEquipmentApiResult
            // before its _data is cached below.
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_EQUIPMENT_LIST, (result) =>
            {
                userEquipmentApiResult = result;
            }));
            // The same payload feeds both the master cache and the user equipment cache.
            CacheMasterDataManager.setEquipmentMasterDataList(userEquipmentApiResult._data);
            CacheMasterDataManager.setUserEquipmentDataList(userEquipmentApiResult._data);
            
            int userCardId = CardCompositionCache.getSelectUserCardId();
            List<Dictionary<string, object>> cardDataList = JsonObject.GetListJsonDicForKey(CardCompositionCache.getUserCardApiResult()._data, DefsJsonKey.Card.USER_CARD_LIST);
            if (cardDataList != null)
            {
                foreach (Dictionary<string,object> cardData in cardDataList)
                {
                    // The loop does not break, so if an id repeats, the last matching entry is
                    // kept; with no match _baseCardInfo stays as constructed.
                    if (JsonObject.GetIntegerForKey(cardData, DefsJsonKey.UserCard.USER_CARD_ID) == userCardId)
                    {
                        _baseCardInfo.setUserCardInformation(cardData);
                    }
                }
            }

            // The model is built only after _baseCardInfo is filled, because its availability
            // check and current-equipment match read that card.
            _equipmentModel = new EquipmentModel(_baseCardInfo);

            Loading loading = SingletonMonoBehaviour<Loading>.Instance;
            // The loading indicator spans both the thumbnail fetch and the scroll view
            // initialisation, and ends after them.
            loading._getApiLoading.startLoading();
            // Builds, flags and sorts the thumbnails; this must finish before the subscriptions
            // and the scroll view use the model.
            yield return (StartCoroutine(_equipmentModel.FetchThumbnailInfos(userEquipmentApiResult, _baseCardInfo)));

            _detailWindow.initialize(false);
            // These calls create the model's subjects; before them the model's clickThumbnail and
            // openThumbnailDetail drop events.
            _equipmentModel.OnClickThumbnailAsObservable().Subscribe(x => clickThumbnail(x));
            _equipmentModel.OnOpenThumbnailDetailAsObservable().Subscribe(x => longPressThumbnail(x));
            
            // Started without waiting, so the sort setup runs alongside the scroll view
            // initialisation.
            StartCoroutine(_sort.setModel(this._equipmentModel, _sort._equipmentSortList));
            // ToYieldInstruction turns the UniRx observable into something the coroutine can wait
            // on until it completes.
            yield return _thumbnailScrollView.Initialize(_equipmentModel).ToYieldInstruction();
            loading._getApiLoading.endLoading();

            _objSlideItem.animetionInSide();
            // One frame passes before the play flag is polled, then the loop waits until the
            // slide-in animation has finished.
            yield return null;
            while (_objSlideItem._isPlayAnimation)
            {
                yield return null;
            }

            _thumbnailScrollView.ChangeFlg();
            // No selection exists yet, so the preview shows the base stats with zero additions.
            createBaseView();
            // With nothing selected this sets the gray, disabled button and type None, and gives
            // the popup a null equipment name.
            changeEquippedButtonUI();
            // The listeners are added each time openScene runs; OK starts the same coroutine as
            // popupOkButton.
            _popup._OkButton.onClick.AddListener(() => StartCoroutine(equippedApi()));
            _popup._CloseButton.onClick.AddListener(() => _popup.startCloseAnimation(false));
        }
        /**
         * シーン終了.
         * @param nextScene 次シーン
         */
        public override IEnumerator closeScene(SceneManager.Scenes nextScene)
        {
            // animetionOutSide's return value is used as the wait in seconds, so cleanup starts
            // after the slide-out.
            yield return new WaitForSeconds(_objSlideItem.animetionOutSide());
            _detailWindow.clear();
            // Clears the thumbnail sprites and calls the model's setPlayerPrefs.
            _equipmentModel.clear();
            Cache.getInstance().remove(DefsCache.BackScene.BACK_SCENE);
        }
        /** 基礎カード表示を生成する. */
        private void createBaseView()
        {
            _baseThumbnailView.UpdateThumbnail(_baseCardInfo);
            // The parameter view is filled from the shared EquippedCardModel that
            // setSelectCardModel rewrites.
            _baseThumbnailView.UpdateParamView(setSelectCardModel());
        }
        /**
         * 長押しすると、戦士の詳細情報を表示.
         * @param info サムネイル情報
         */
        private void longPressThumbnail(ThumbnailBaseInfo info)
        {
            StartCoroutine(_detailWindow.openDetailWindow(info));
        }
        /**
         * サムネイルをタップすき呼ばれる.
         * @param info サムネイル情報
         */
        private void clickThumbnail(ThumbnailBaseInfo info)
        {
            // Taps on entries that isAvailable flagged as unusable are ignored, so they change
            // neither the selection nor the button.
            if (!info._Equipment._EquipmentVariableData._noAvailable)
            {
                // Tapping an unselected entry first clears the previous one's flag, so at most one
                // entry is chosen.
                if (!info._Equipment._EquipmentVariableData._choiceFlg && _selectThumbnailInfo != null)
                {
                    _selectThumbnailInfo._Equipment._EquipmentVariableData._choiceFlg = false;
                }
                
                // Acts as a toggle: tapping A selects it; tapping B moves the selection to B;
                // tapping B again clears the selection to null.
                if (!info._Equipment._EquipmentVariableData._choiceFlg)
                {
                    info._Equipment._EquipmentVariableData._choiceFlg = true;
                    _selectThumbnailInfo = info;
                }else
                {
                    info._Equipment._EquipmentVariableData._choiceFlg = false;
                    _selectThumbnailInfo = null;
                }
                // Reload redraws the choice flags, then the preview and button are recomputed from
                // the new selection.
                _thumbnailScrollView.Reload();
                _baseThumbnailView.UpdateParamView(setSelectCardModel());
                changeEquippedButtonUI();
            }
        }
        /**
         * 装備ボタンをクリックした時に呼ばれる.
         */
        public void onClickEquippedButton()
        {
            // The popup shows whatever changeEquippedButtonUI last passed to setData.
            _popup.startOpenAnimation();
        }
        /** 装備ボタンのUIを変更する. */
        private void changeEquippedButtonUI()
        {
            // All sprites under the atlas path are loaded on every call and found by name;
            // Array.Find yields null when no name matches.
            Sprite[] btnTextureArray = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
            if (_selectThumbnailInfo == null)
            {
                _equippedButtonImage.sprite = Array.Find(btnTextureArray, (Sprite sprite) =>
                {
                    return sprite.name.Equals("btn_m_gray");
                });
                // The components are divided by 255 to get Unity's 0–1 colour range.
                _equippedButtonText.color = new Color(100f / 255f, 100f / 255f, 150f / 255f);
                _equippedButtonText.text = "装備する";
                _equippedButtonType = EquippedButtonType.None;
                _equippedButton.enabled = false;
            }
            else
            {
                _equippedButtonText.color = Color.white;
                _equippedButton.enabled = true;
                // Compares the selected equipment id with the id set on the base card: different
                // ids mean equipping, the same id means removing.
                if (_selectThumbnailInfo._Equipment._UserEquipment._UserEquipmentId != _baseCardInfo._Card._UserCard._SetUserEquipmentId)
                {
                    _equippedButtonImage.sprite = Array.Find(btnTextureArray, (Sprite sprite) =>
                    {
                        return sprite.name.Equals("btn_m_lightblue");
                    });
                    _equippedButtonText.text = "装備する";
                    // A positive set card id means the item is already set on a card, which gives
                    // Remove instead of Equipped.
                    if (_selectThumbnailInfo._Equipment._UserEquipment._SetUserCardId > 0)
                    {
                        _equippedButtonType = EquippedButtonType.Remove;
                    }
                    else
                    {
                        _equippedButtonType = EquippedButtonType.Equipped;
                    }
                }
                else
                {
                    _equippedButtonImage.sprite = Array.Find(btnTextureArray, (Sprite sprite) =>
                    {
                        return sprite.name.Equals("btn_m_led");
                    });
                    _equippedButtonText.text = "装備を外す";
                    _equippedButtonType = EquippedButtonType.Change;
                }
            }
            string cardName = _baseCardInfo._Card._CardMaster.Name;
            // The selected equipment's _SetUserCardNameLeve is passed as it stands, or null with
            // no selection.
            string equipmentName = _selectThumbnailInfo == null ? null : _selectThumbnailInfo._Equipment._UserEquipment._SetUserCardNameLeve;
            _popup.setData(_equippedButtonType, cardName, equipmentName);
        }
        /** 戦士に装備を設定する. */
        public void popupOkButton()
        {
            // Public entry for the same request the popup OK listener starts.
            StartCoroutine(equippedApi());
        }
        /**
         * 装備情報の設定API.
         */
        private IEnumerator equippedApi()
        {
            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();

            Dictionary<string, object> param = new Dictionary<string, object>();
            // Change sends card id 0 with the equipment id; Equipped and Remove send the base
            // card's user card id, for example 512 with the selected equipment's id.
            if (_equippedButtonType == EquippedButtonType.Change)
            {
                param.Add(Api.AddParamKey.GET_USER_CARD_DETAIL_ID, 0);
            }
            else
            {
                param.Add(Api.AddParamKey.GET_USER_CARD_DETAIL_ID, _baseCardInfo._Card._UserCard._UserCardId);
            }
            // Reads the selection, so this needs a non-null _selectThumbnailInfo.
            param.Add(Api.AddParamKey.EXE_USER_EQUIPMENT_ID, _selectThumbnailInfo._Equipment._UserEquipment._UserEquipmentId);
            // No result callback is given; the coroutine is awaited before loading ends.
            yield return (StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_USER_EQUIPMENT_SETTING, null, param)));

            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();

            _popup.startCloseAnimation(false);
            // The response is not inspected here; the popup closes and the card composition scene
            // is pushed.
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardComposition);
        }
        /** 大元のカード情報を設定する. */
        private EquippedCardModel setSelectCardModel()
        {
            // The base card's calculated stats are the before values, and the selected equipment's
            // calculated stats are the additions (zero without a selection). For example, attack
            // 120 with +35 gives AFTER 155 and ADD 35.
            int beforeAttack = _baseCardInfo._Card._CalculationCard._CalculationAttack;
            int beforeDefense = _baseCardInfo._Card._CalculationCard._CalculationDefense;
            int beforeSpeed = _baseCardInfo._Card._CalculationCard._CalculationSpeed;
            int preTechnique = _baseCardInfo._Card._CalculationCard._CalculationTechnique;
            int preEvade = _baseCardInfo._Card._CalculationCard._CalculationEvade;
            int addAttack = 0;
            int addDefense = 0;
            int addSpeed = 0;
            int addTechnique = 0;
            int addEvade = 0;
            int addCost = 0;
            if (_selectThumbnailInfo != null)
            {
                addAttack = _selectThumbnailInfo._Equipment._CalculationEquipment._CalculationAttack;
                addDefense = _selectThumbnailInfo._Equipment._CalculationEquipment._CalculationDefense;
                addSpeed = _selectThumbnailInfo._Equipment._CalculationEquipment._CalculationSpeed;
                addTechnique = _selectThumbnailInfo._Equipment._CalculationEquipment._CalculationTechnique;
                addEvade = _selectThumbnailInfo._Equipment._CalculationEquipment._CalculationEvade;
            }
            EquippedCardModel model = this._equippedCardModel;
            // Attack, defense and speed send a summed AFTER value, but technique and evade send
            // the PRE value and the addition separately.
            Dictionary<string, object> args = new Dictionary<string, object>()
            {
                { DefsJsonKey.EquippedCardStatus.AFTER_ATTACK, beforeAttack + addAttack },{ DefsJsonKey.EquippedCardStatus.ADD_ATTACK, addAttack },
                { DefsJsonKey.EquippedCardStatus.AFTER_DEFENSE, beforeDefense + addDefense },{ DefsJsonKey.EquippedCardStatus.ADD_DEFENSE, addDefense },
                { DefsJsonKey.EquippedCardStatus.AFTER_SPEED, beforeSpeed + addSpeed },{ DefsJsonKey.EquippedCardStatus.ADD_SPEED, addSpeed },
                { DefsJsonKey.EquippedCardStatus.PRE_TECHNIQUE, preTechnique },{ DefsJsonKey.EquippedCardStatus.ADD_TECHNIQUE, addTechnique },
                { DefsJsonKey.EquippedCardStatus.PRE_EVADE, preEvade },{ DefsJsonKey.EquippedCardStatus.ADD_EVADE, addEvade },
                { DefsJsonKey.EquippedCardStatus.ADD_COST, addCost },
                { DefsJsonKey.EquippedCardStatus.AFTER_COST, _baseCardInfo._Card._CardMaster.Cost + addCost }
            };
            // The same model instance is rewritten on each call, and that shared reference is
            // returned.
            model.DeSerialize(args);
            return _equippedCardModel;
        }
    }
}
