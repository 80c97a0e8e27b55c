/*
 * Runs the box screen for either cards or equipment items. openScene reads the type from
 * CardCompositionCache, enables the matching scroll view and runs initCardBox or initEquipmentBox;
 * both fetch data from the API, feed a model to the scroll view and sort, and wire the model's tap
 * observables to the press handlers. In the card list a mode button switches short taps from
 * opening details to selecting cards into _selectList. The confirmation popup's OK button calls
 * exeCardDeposit, which posts the selected IDs and rebuilds the list through reviewList.
 * _isBoxtab, _isBoxMode, _selectList and the count strings are shared by the button listeners, the
 * tap handlers and the API callbacks, and closeScene releases resources according to the same card
 * type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Extensions;
using Torrenia.Fc.Test.Thumbnail;

namespace Torrenia.Fc.CardBox
{
    /// <summary>
    /// Card and equipment fields live on the same component; only the set that matches _cardType is
    /// initialized, and the other set stays idle for the whole scene.
    /// </summary>
    public class CardBox : MonoBehaviourBase {
        /// <summary>
        /// カード一覧のスクロールビュー
        /// </summary>
        [SerializeField] private CardBoxThumbnailScrollView _thumbnailScrollView;

        /// <summary>
        /// ソート機能
        /// </summary>
        [SerializeField] private Fc.Sort.CardSort _cardSort;

        /// <summary>
        /// 所持一覧タブボタン
        /// </summary>
        [SerializeField] private ButtonEx _elementButton;
        /// <summary>
        /// Sprite, text color and shadow of the owned-list tab are recolored in changeCardList to
        /// show which tab is selected.
        /// </summary>
        [SerializeField] private Image _elementSprite;
        [SerializeField] private Text _elementText;
        [SerializeField] private Shadow _elementShadow;

        /// <summary>
        /// ボックスタブボタン
        /// </summary>
        [SerializeField] private ButtonEx _otherElementButton;
        /// <summary>
        /// Box-tab counterparts of the owned-list tab visuals; changeCardList always sets them to
        /// the opposite state.
        /// </summary>
        [SerializeField] private Image _otherElementSprite;
        [SerializeField] private Text _otherElementText;
        [SerializeField] private Shadow _otherElementShadow;

        /// <summary>
        /// カード所持数のテキスト
        /// </summary>
        [SerializeField] private Text _cardPossessionText;

        /// <summary>
        /// Slideアニメーション
        /// </summary>
        [SerializeField] private SlideItem _objSlideItem;

        /// <summary>
        /// モード変更ボタン
        /// </summary>
        [SerializeField] private ButtonEx _changeModeButton;
        /// <summary>
        /// Swapped between _changeButtonSprite and _cancelButtonSprite as selection mode is
        /// toggled.
        /// </summary>
        [SerializeField] private Image _changeModeButtonSprite;
        [SerializeField] private Text _modeChangeButtonText;

        /// <summary>
        /// 詳細ポップアップ
        /// </summary>
        [SerializeField] private Fc.Card.CardDetailWindow.CardDetailWindow _detailWindow;

        /// <summary>
        /// 移動実行ボタン
        /// </summary>
        [SerializeField] private ButtonEx _executeDepositButton;
        /// <summary>
        /// Shows the on sprite while at least one card is selected and the off sprite otherwise; it
        /// is kept in step with the execute button's enabled flag.
        /// </summary>
        [SerializeField] private Image _executeButtonSprite;

        /// <summary>
        /// 確認ポップアップ
        /// </summary>
        [SerializeField] private CardBoxPopup _popUp;

        /// <summary>
        /// ポップアップ
        /// </summary>
        [SerializeField] private PopupManager _objPopup;

        /// <summary>
        /// 確認ポップアップテキスト
        /// </summary>
        [SerializeField] private Text confirmText;

        /// <summary>
        /// Shown only when the confirmation is for moving cards out of the owned list, that is when
        /// the box tab is not selected.
        /// </summary>
        [SerializeField] private GameObject alertMsgObj;

        /// <summary>
        /// Follows the same visibility rule as alertMsgObj.
        /// </summary>
        [SerializeField] private GameObject alertMsgObj2;

        /// <summary>
        /// 装備アイテム一覧のスクロールビュー
        /// </summary>
        [SerializeField] private EquipmentBoxThumbnailScrollView _equipmentThumbnailScrollView;

        /// <summary>
        /// 装備アイテム詳細ポップアップ
        /// </summary>
        [SerializeField] private Fc.Card.CardDetailWindow.EquipmentDetailWindow _equipmentDetailWindow;

        /// <summary>
        /// 0件表示用テキスト
        /// </summary>
        [SerializeField] private Text _emptyText;

        /// <summary>
        /// 表示中の一覧のタイプ
        /// </summary>
        private Defs.CardType _cardType;

        /// <summary>
        /// プリローダーから読み込んだスプライト配列
        /// </summary>
        private Sprite[] _sprites;

        /// <summary>
        /// 今の一覧の表示状態がボックスかどうか
        /// </summary>
        private bool _isBoxMode;
        /// <summary>
        /// ボックスタブが選択されてるかどうか
        /// </summary>
        private bool _isBoxtab;

        /// <summary>
        /// ソート機能の表示が一回でもされているかどうか
        /// </summary>
        private bool _isNotFirstTime;

        /// <summary>
        /// Found by name in _sprites during initCardBox, so these stay null on the equipment path;
        /// closeScene nulls some of them again on the card path.
        /// </summary>
        private Sprite _onTabSprite;
        private Sprite _offTabSprite;
        private Sprite _onButtonSprite;
        private Sprite _offButtonSprite;
        private Sprite _changeButtonSprite;
        private Sprite _cancelButtonSprite;
        /// <summary>
        /// Each model is created with the component and reused for the whole scene; clear() empties
        /// it before a reload and on close.
        /// </summary>
        private CardBoxModel _model = new CardBoxModel();
        private EquipmentBoxModel _equipmentModel = new EquipmentBoxModel();
        /// <summary>
        /// The on text color is blue and the off color is white; changeCardList pairs the on tab
        /// sprite with the off text and shadow colors.
        /// </summary>
        private readonly Color _onTextColor = new Color(0.000f, 0.320f, 0.754f, 1.000f);
        private readonly Color _offTextColor = Color.white;
        private readonly Color _onShadowColor = new Color(1.000f, 1.000f, 1.000f, 0.695f);
        private readonly Color _offShadowColor = new Color(0.000f, 0.000f, 0.000f, 0.5f);
        /// <summary>
        /// Counts are kept as the raw strings from the user info API and joined as "count/max".
        /// They are refreshed only when processInitialize runs, so tab switches show the last
        /// fetched values.
        /// </summary>
        private string _unitCount;
        private string _unitMax;
        private string _depositCount;
        private string _depositMax;

        //カードリストの情報
        private List<ThumbnailBaseInfo> _selectList = new List<ThumbnailBaseInfo>();


        /// <summary>
        /// Scene entry point. It awaits the type-specific init coroutine, so the scene is ready
        /// only after data is loaded and the slide-in animation has finished.
        /// </summary>
        public override IEnumerator openScene()
        {
			SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu (true, true);

            // The card type is read from the cache that the calling screen filled; every branch
            // below and in closeScene depends on it.
            this._cardType = CardCompositionCache.getCardType();

            //装備アイテム一覧表示の場合
            if (_cardType == Defs.CardType.Equipment)
            {
                //装備アイテムのフィルター条件をチュートリアルによって変更する
                yield return StartCoroutine(SingletonMonoBehaviour<TutorialManager>.Instance.setActiveFilterViewByInTutorial());
                //0件表示用テキストを変更
                _emptyText.text = "グラシュを所持していません";

            }

			// Any type other than Card takes the equipment path.
			if (this._cardType == Defs.CardType.Card) 
			{
				_thumbnailScrollView.enabled = true;
				_equipmentThumbnailScrollView.enabled = false;

	            // Loads sprites, wires the buttons, fetches the card list and plays the slide-in
	            // animation.
	            yield return StartCoroutine (this.initCardBox ());
			}
			else
			{
				_thumbnailScrollView.enabled = false;
				_equipmentThumbnailScrollView.enabled = true;

				// Card-only controls are hidden before the equipment data loads, so they never
				// appear on the equipment screen.
				changeEquipmentBoxView ();
				yield return StartCoroutine (initEquipmentBox());

				//↓↓↓　ごり押し　↓↓↓　2016/04/02　各一覧でScreenを遷移する為↓↓
				SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName (BackSceneButton.SceneNames.EquipmentBox);
				//↑↑↑　ごり押し　↑↑↑　各一覧でScreenを遷移する為↑↑

			}

            yield return null;
        }


		/// <summary>
		/// Hiding the parent of _elementButton hides both tabs together, because they share that
		/// parent.
		/// </summary>
		private void changeEquipmentBoxView ()
		{
			//UnitBorder,Change,Depositボタンを非表示
			_elementButton.transform.parent.gameObject.SetActive (false);
			_changeModeButton.gameObject.SetActive (false);
			_detailWindow.gameObject.SetActive (false);
			_executeDepositButton.gameObject.SetActive (false);
		}

        private IEnumerator initCardBox()
        {

            // Every sprite in the common atlas is loaded once; Array.Find returns null for any
            // name that is not present.
            _sprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
            _onTabSprite = Array.Find(_sprites, (Sprite sprite) =>
            {
                return sprite.name.Equals("btn_tab_s_on");
            });
            _offTabSprite = Array.Find(_sprites, (Sprite sprite) =>
            {
                return sprite.name.Equals("btn_tab_s_off");
            });
            _changeButtonSprite = Array.Find(_sprites, (Sprite sprite) =>
            {
                return sprite.name.Equals("btn_white");
            });
            // The cancel state uses the same sprite name as the change state, so only the label
            // text tells the two modes apart.
            _cancelButtonSprite = Array.Find(_sprites, (Sprite sprite) =>
            {
                return sprite.name.Equals("btn_white");
            });
            _onButtonSprite = Array.Find(_sprites, (Sprite sprite) =>
            {
                return sprite.name.Equals("btn_lightblue");
            });
            _offButtonSprite = Array.Find(_sprites, (Sprite sprite) =>
            {
                return sprite.name.Equals("btn_gray");
            });

            // Tab handlers hide the execute button, tell the model which set of cards to show, and
            // then reset mode and selection through changeCardList.
            _elementButton.onClick.AddListener(() =>
            {
                _executeDepositButton.gameObject.SetActive(false);
                _model.setShowOtherCardElement(false);
                changeCardList(false);
            });
            _otherElementButton.onClick.AddListener(() =>
            {
                _executeDepositButton.gameObject.SetActive(false);
                _model.setShowOtherCardElement(true);
                changeCardList(true);
            });

            // Toggles selection mode. Entering it shows the execute button with the off sprite,
            // and leaving it undoes the selection.
            _changeModeButton.onClick.AddListener(() =>
            {
                this._isBoxMode = !this._isBoxMode;
                if (this._isBoxMode)
                {
                    _executeDepositButton.gameObject.SetActive(true);
                    _executeButtonSprite.sprite = _offButtonSprite;
                    _modeChangeButtonText.text = "キャンセル";
                    _changeModeButtonSprite.sprite = _cancelButtonSprite;

                }
                else
                {
                    //選択モードから一覧モードへ
                    //選択フラグをオフにする
                    foreach (ThumbnailBaseInfo tmp in this._selectList)
                    {
                        // Each selected card's flag is cleared and its thumbnail reloaded before
                        // the list is emptied, so no highlighted item stays on screen.
                        tmp._Card._CardVariableData._selectFlg = false;
                        this._thumbnailScrollView.Reload(tmp);
                    }
                    //移動対象のカードリストをmodelの部分も含め、クリアにする
                    this._selectList.Clear();
                    _changeModeButtonSprite.sprite = _changeButtonSprite;
                    // The button is disabled as well as hidden, so a later return to selection
                    // mode starts with nothing to execute until a card is picked.
                    _executeDepositButton.enabled = false;
                    _executeDepositButton.gameObject.SetActive(false);
                    _executeButtonSprite.sprite = _offButtonSprite;
                    _modeChangeButtonText.color = _onTextColor;
                    // The label is restored according to the current tab, which decides the
                    // direction of the move.
                    if (!_isBoxtab)
                    {
                        _modeChangeButtonText.text = "宿舎へ\n移動";
                    }
                    else
                    {
                        _modeChangeButtonText.text = "呼び出す";
                    }
                }
            });
            // Data must be loaded before the sort receives the model, so that it sorts the fetched
            // list.
            yield return StartCoroutine(this.processInitialize());
            yield return StartCoroutine(_cardSort.setModel(this._model));
            // Sets up the card detail window.
            this._detailWindow.Initialize(true);

            //鍵ボタンをonボタンが押された時の処理
            _detailWindow.OnUpdateKeyLockAsObservable().Subscribe(x =>
            {
                // The lock flag is flipped locally after the detail window reports the lock
                // update, then the thumbnail is reloaded to show the new state.
                x._Card._UserCard.changeLockFlg(!x._Card._UserCard._LockFlg);
                this._thumbnailScrollView.Reload(x);
            });
            //通常のアイコンタップ時の処理
            this._model.OnOpenThumbnailDetailAsObservable().Subscribe(x => {
                // On the card list the model's open-detail stream goes to the short-press handler.
                this.OnShortPressIcon(x);
            });
            //長タップ時の処理
            this._model.OnClickThumbnailAsObservable().Subscribe(x => {
                // The click stream goes to the long-press handler, which always opens details
                // whatever the mode.
                this.OnLongPressIcon(x);
            });

            // Prepares the confirmation popup's list before any selection is passed to it.
            _popUp.CreateList();

            //ポップアップのボタンイベント設定
            _popUp._OkButton.onClick.AddListener(exeCardDeposit);
            // Closing without confirming keeps the current selection.
            _popUp._CloseButton.onClick.AddListener(() =>
            {
                _popUp.startCloseAnimation(false);
            });
            // Stays disabled until OnShortPressIcon adds the first card.
            _executeDepositButton.enabled = false;

            // Ends the loading indicator that processInitialize started.
            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();

            // The slide-in starts, one frame is skipped so that the playing flag can be raised,
            // and then the flag is polled every frame until the animation ends.
            _objSlideItem.animetionInSide();
            yield return null;
            while (_objSlideItem._isPlayAnimation)
            {
                yield return null;
            }

            // Called here only for the first load; from now on _isNotFirstTime makes
            // processInitialize call it after each reload.
            _thumbnailScrollView.changeFlg();
            _isNotFirstTime = true;
        }

        /// <summary>
        /// 装備アイテム一覧の初期化処理
        /// </summary>
        /// <returns></returns>
        private IEnumerator initEquipmentBox()
        {

			// Started without a yield, so the equipment count text is filled whenever this
			// response arrives, while the list request below runs.
			Coroutine getUserInfoCoroutine = StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_INFO, result =>
            {
                var infoJsonDic = result._data.GetJsonDicForKey(DefsJsonKey.UserInfo.USER_INFO_KEY);
                this._cardPossessionText.text = infoJsonDic.GetStringForKey("equipment_cnt") + "/" + infoJsonDic.GetStringForKey("equipment_max");
            }));

            // The lambda captures the API result; after the yield returns it is cached for later
            // screens and passed to the model.
            ApiResult callback = null;
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_EQUIPMENT_LIST, (result) =>
            {
                callback = result;
            }));

            CardCompositionCache.setUserEquipmentApiCallResult(callback);

            // The loading indicator covers model building and scroll view setup, and is ended
            // after the view initializes.
            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();

            yield return StartCoroutine(this._equipmentModel.FetchThumbnailInfos(callback));

            //装備アイテム詳細ポップアップを初期化
            this._equipmentDetailWindow.initialize(true);

            //装備アイテム詳細ポップアップでのロック状態更新完了イベント
            this._equipmentDetailWindow.OnUpdateKeyLockAsObservable().Subscribe(x =>
            {
                // Same local lock flip and thumbnail reload as on the card path, but for the
                // equipment entry.
                x._Equipment._UserEquipment.changeLockFlg(!x._Equipment._UserEquipment._LockFlg);

                //対象一覧のロック状態を更新
                this._equipmentThumbnailScrollView.Reload(x);
            });

            //装備アイテムアイコンタップ時の処理
            this._equipmentModel.OnClickThumbnailAsObservable().Subscribe(x =>
            {
                // On the equipment path the mapping is reversed from the card path: click goes to
                // the short-press handler, and both handlers open the equipment detail window.
                this.OnShortPressEquipmentIcon(x);
            });
            //装備アイテム詳細表示ボタンをタップ時の処理
            this._equipmentModel.OnOpenThumbnailDetailAsObservable().Subscribe(x =>
            {
                this.OnLongPressEquipmentIcon(x);
            });
			// ソート初期化
			StartCoroutine(_cardSort.setModel(this._equipmentModel, _cardSort._equipmentSortList));

			// ToYieldInstruction lets the coroutine wait for the scroll view's initialization
			// observable.
			yield return _equipmentThumbnailScrollView.Initialize(this._equipmentModel).ToYieldInstruction();

            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();
            _objSlideItem.animetionInSide();
            yield return null;
            while (_objSlideItem._isPlayAnimation)
            {
                yield return null;
            }

            // Run after the slide-in finishes, as on the card path.
            this._equipmentThumbnailScrollView.changeFlg();

            yield break;
        }

        /// <summary>
        /// カード詳細とソートの一覧の再描画
        /// </summary>
        /// <returns></returns>
        public IEnumerator reviewList()
        {

            // Thumbnail views are destroyed and the model cleared so that processInitialize builds
            // the list from scratch.
            CardBoxThumbnailScrollItemView[] list = this._thumbnailScrollView.GetComponentsInChildren<CardBoxThumbnailScrollItemView>();
            list.ForEach(f => Destroy(f.gameObject));
            _model.clear();
            yield return StartCoroutine(this.processInitialize());

            // The popup list and the execute button are reset after the rebuild, because the
            // previous selection no longer applies.
            _popUp.CreateList();
            _executeDepositButton.enabled = false;
            _executeButtonSprite.sprite = _offButtonSprite;
            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();
        }

        /// <summary>
        /// 一覧から引っ張ってくる処理
        /// </summary>
        /// <returns></returns>
        private IEnumerator processInitialize()
        {
            // User info is fetched first and awaited, so the possession text below uses the fresh
            // counts.
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_INFO, result =>
            {
                var infoJsonDic = result._data.GetJsonDicForKey(DefsJsonKey.UserInfo.USER_INFO_KEY);
                _unitCount = infoJsonDic.GetStringForKey(DefsJsonKey.UserInfo.UNIT_CNT);
                _unitMax = infoJsonDic.GetStringForKey(DefsJsonKey.UserInfo.UNIT_MAX);
                _depositCount = infoJsonDic.GetStringForKey(DefsJsonKey.UserInfo.DEPOSIT_CNT);
                _depositMax = infoJsonDic.GetStringForKey(DefsJsonKey.UserInfo.DEPOSIT_MAX);
            }
            ));
            // The count shown follows the current tab; for example, with the box tab selected and
            // deposit values "12" and "100" the text becomes "12/100".
            this._cardPossessionText.text = (_isBoxtab) ? _depositCount + "/" + _depositMax : _unitCount + "/" + _unitMax;

            ApiResult callback = null;
            // Requests the card list with type "all", and the model later filters it by tab
            // through setShowOtherCardElement.
            var param = new Dictionary<string, object>
            {
                {"type", "all" }
            };
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_USER_CARD_LIST, (result) =>
            {
                callback = result;
            }, param));

            //カード生成情報から利用する処理に渡す直前のAPIの値を保存する
            CardCompositionCache.setUserCardApiCallResult(callback);
            // The loading indicator started here is ended by the caller, in initCardBox or
            // reviewList.
            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();
            yield return StartCoroutine(this._model.FetchThumbnailInfos(callback));

            yield return _thumbnailScrollView.Initialize(this._model).ToYieldInstruction();
            // Skipped on the first load, because initCardBox calls changeFlg after the slide-in
            // animation.
            if (_isNotFirstTime)
            {
                _thumbnailScrollView.changeFlg();
            }
        }

        private void initializationPopup()
        {
            _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);
            // Popupのボタン作成処理
            List<PopupButtonModel> tmpResultButtonList = new List<PopupButtonModel>();
            tmpResultButtonList.Add(new PopupButtonModel("閉じる", "btn_on"
                                                       , () => {

                                                           _objPopup.setTouchProtection(false);
                                                           _objPopup.closeAnimetion();

                                                       }));

            PopupButtonModelList tmpResultPopupButtonList = new PopupButtonModelList();
            tmpResultPopupButtonList.setModel("result", "結果"
                                                      , tmpResultButtonList);

            List<PopupButtonModelList> popupButtonModelList = new List<PopupButtonModelList>();

            popupButtonModelList.Add(tmpResultPopupButtonList);

            _objPopup.setButtonModelList(popupButtonModelList);
        }

        #region --- Public Methods ---
        /// <summary>
        /// ポップアップを開く
        /// </summary>
        public void openConfirmation()
        {
            // Does nothing when no card is selected.
            if (this._selectList.Count > 0)
            {
                //テキストとモードを変更する
                confirmText.text = (_isBoxtab) ? "この選手を呼び出しますか？" : "この選手を宿舎へ移動しますか？";
                // Both alert objects are shown only when moving from the owned list.
                this.alertMsgObj.SetActive(!_isBoxtab);
                this.alertMsgObj2.SetActive(!_isBoxtab);
                //ポップアップを開く
                this._popUp.startOpenAnimation(this._selectList.ToArray());
            }

        }

        /// <summary>
        /// ボックスに入れる実行
        /// </summary>
        public void exeCardDeposit()
        {
            // Runs the deposit request as a coroutine so that the button callback returns at once.
            StartCoroutine(this.cardDepositApi());
        }
        #endregion

        #region --- Private Methods ---
        /// <summary>
        /// 所持一覧かボックスかで一覧を変更する
        /// </summary>
        /// <param name="isBoxTab"></param>
        private void changeCardList(bool isBoxTab)
        {
            // Switching tab always leaves selection mode, so the mode button and the execute
            // button return to their list-mode state.
            _isBoxtab = isBoxTab;
            _isBoxMode = false;
            // For example, with isBoxTab false the owned tab gets the on sprite with white text
            // and dark shadow, while the box tab gets the off sprite with blue text and light
            // shadow.
            _elementSprite.sprite = (!isBoxTab) ? _onTabSprite : _offTabSprite;
            _elementText.color = (!isBoxTab) ? _offTextColor : _onTextColor;
            _elementShadow.effectColor = (!isBoxTab) ? _offShadowColor : _onShadowColor;
            _otherElementSprite.sprite = (!isBoxTab) ? _offTabSprite : _onTabSprite;
            _otherElementText.color = (!isBoxTab) ? _onTextColor : _offTextColor;
            _otherElementShadow.effectColor = (!isBoxTab) ? _onShadowColor : _offShadowColor;

            _executeButtonSprite.sprite = _offButtonSprite;
            _modeChangeButtonText.color = _onTextColor;
            _changeModeButtonSprite.sprite = _changeButtonSprite;

            // The count text comes from the cached strings without a new request.
            if (!isBoxTab)
            {
                //クリア処理

                _executeDepositButton.gameObject.SetActive(false);
                _cardPossessionText.text = _unitCount + "/" + _unitMax;
                _modeChangeButtonText.text = "宿舎へ\n移動";
            }
            else
            {
                _executeDepositButton.gameObject.SetActive(false);
                _cardPossessionText.text = _depositCount + "/" + _depositMax;
                _modeChangeButtonText.text = "呼び出す";
            }
            //選択フラグをオフにする
            foreach (ThumbnailBaseInfo tmp in this._selectList)
            {
                tmp._Card._CardVariableData._selectFlg = false;
            }
            //移動対象のカードリストをmodelの部分も含め、クリアにする
            this._selectList.Clear();
        }

        /// <summary>
        /// Waits for the length of the slide-out animation that animetionOutSide returns before
        /// cleaning up.
        /// </summary>
        public override IEnumerator closeScene(SceneManager.Scenes nextScene)
        {
			yield return new WaitForSeconds (this._objSlideItem.animetionOutSide ());

			// Cleans up only what the matching init path created.
			switch( this._cardType)
			{
			    case Defs.CardType.Card:
                    //Destroyで破棄するとUnityObject側だけ消えてC#側の変数はnullにならないため、明示的にdata領域はnullを入れていく
                    this._sprites = null;
                    this._onTabSprite = null;
                    this._offTabSprite = null;
                    this._onButtonSprite = null;
                    this._offButtonSprite = null;
                    // The detail window is cleared before its object is destroyed.
                    _detailWindow.Clear();
                    //_EXUI は書き出し時フォント指定を間違うとその情報を持つのでDestroyしないとNullにならない部分なので、Destroyしてしまいます。
                    Destroy(this._detailWindow.gameObject);

                    // Clearing the model releases the card thumbnail data that processInitialize
                    // loaded.
                    this._model.clear();
                    break;
                default:
                    // Equipment path cleanup: the detail window and the model are cleared, and
                    // nothing is destroyed.
                    this._equipmentDetailWindow.clear();
                    this._equipmentModel.clear();
                    break;
			}

        }
        #endregion
        #region  ---pressIcon---
        /// <summary>
        /// Opens the card detail window in any mode.
        /// </summary>
        public void OnLongPressIcon(ThumbnailBaseInfo info)
        {
            //詳細カードウィンドウを開く
            StartCoroutine(this._detailWindow.OpenDetailWindow(info));
        }

        /// <summary>
        /// 短くタップ時
        /// </summary>
        /// <param name="info"></param>
        public void OnShortPressIcon(ThumbnailBaseInfo info)
        {
            //ボックスモードじゃないなら詳細を開く
            if (!_isBoxMode)
            {
                // In list mode a short tap behaves like a long press.
                StartCoroutine(this._detailWindow.OpenDetailWindow(info));
            }
            //ボックスモードなら
            else
            {
                _modeChangeButtonText.text = "キャンセル";
                // Cards whose use flag is set cannot be selected, and taps on them are ignored.
                if (!info._Card._UserCard._UseFlg)
                {
                    // The flag is flipped first, and the new value decides whether to add or
                    // remove the card.
                    info._Card._CardVariableData._selectFlg = !info._Card._CardVariableData._selectFlg;
                    if (info._Card._CardVariableData._selectFlg)
                    {
                        // At most ten cards can be selected; an eleventh tap with ten already
                        // chosen turns the flag back off and leaves the list unchanged.
                        if (10 > this._selectList.Count)
                        {
                            this._selectList.Add(info);
                            if (_selectList.Count > 0)
                            {
                                _executeDepositButton.enabled = true;
                                _executeButtonSprite.sprite = _onButtonSprite;
                            }
                        }
                        else
                        {
                            info._Card._CardVariableData._selectFlg = false;
                        }
                    }
                    else
                    {
                        // When the last card is deselected the execute button is disabled again.
                        this._selectList.Remove(info);
                        if (this._selectList.Count == 0)
                        {
                            _executeDepositButton.enabled = false;
                            _executeButtonSprite.sprite = _offButtonSprite;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 装備アイテム一覧での詳細ポップアップを開く
        /// </summary>
        public void OnLongPressEquipmentIcon(ThumbnailBaseInfo info)
        {
            //詳細カードウィンドウを開く
            StartCoroutine(this._equipmentDetailWindow.openDetailWindow(info));
        }

        /// <summary>
        /// 短くタップ時
        /// </summary>
        /// <param name="info"></param>
        public void OnShortPressEquipmentIcon(ThumbnailBaseInfo info)
        {
            //詳細カードウィンドウを開く
            StartCoroutine(this._equipmentDetailWindow.openDetailWindow(info));
        }
        #endregion
        /// <summary>
        /// 一覧のアイテムを再描画する
        /// </summary>
        /// <param name="items"></param>
        private void updateView(GameObject[] items)
        {

            foreach (GameObject item in items)
            {
                CardBoxThumbnailScrollItemView itemView = item.GetComponent<CardBoxThumbnailScrollItemView>();
                itemView.Reload();
            }
        }
        /// <summary>
        /// Sends the selected card IDs to the deposit API, then reloads the list and closes the
        /// popup.
        /// </summary>
        private IEnumerator cardDepositApi()
        {
            // The owned tab sends type "2" and the box tab sends "1".
            var type = (!this._isBoxtab) ? "2" : "1";
            // Only user card IDs are sent, in selection order.
            var list = _selectList.Select(arg => arg._Card._UserCard._UserCardId).ToList();

            var param = new Dictionary<string, object>
            {
                {"id", list },
                {"type", type }
            };

            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();
            ApiResult callback = null;
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_CARD_DEPOSIT, (result) =>
            {
                callback = result;
            }, param));

            // Only on OK are the cards marked as deleted and the selection cleared; any other
            // status keeps the selection.
            if (callback._apiStatus == ApiResult.STATUS.OK)
            {
                foreach (ThumbnailBaseInfo tmp in _selectList)
                {
                    tmp._Card._CardVariableData._isDelFlg = true;
                }
                this._selectList.Clear();
            }
            // The list is rebuilt whatever the API status, and the popup closes only after the
            // rebuild.
            yield return StartCoroutine(reviewList());
            _popUp.startCloseAnimation(true);
            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();
        }
    }
}
