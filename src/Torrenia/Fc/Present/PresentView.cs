/*
 * Drives the present screen by wiring button clicks and model events to handlers, fetching the
 * present list through the model, and switching the tab, mode and bulk-action buttons based on the
 * current list type and view state. initialize subscribes the buttons, but setModel must supply
 * the model before any click handler runs, because every handler reads _model. Receiving and
 * selling run as coroutines that call the server through ApiManager, show a result popup built by
 * CreatePopUp, and then refetch the list via createPresentListApi. scrollPosition carries the
 * index of the item acted on into that refetch, so the scroll view recenters on it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Torrenia.Fc.Master;
using Extensions;

namespace Torrenia.Fc.Present
{
    public class PresentView : MonoBehaviour
    {
        /// <summary>
        /// Current list type, read by changeButtonImage; it starts on the gifts list and is updated
        /// by changeTab.
        /// </summary>
        PresentViewType _type = PresentViewType.Gifts;

        [SerializeField]
        UnityEngine.UI.Button _bulkReceivingButton;// 一斉受取ボタン

        [SerializeField]
        UnityEngine.UI.Button _bulkSellButton;// 一斉売却ボタン

        [SerializeField]
        UnityEngine.UI.Button _giftsListButton;// プレゼントボタン

        [SerializeField]
        Text _giftsListText;

        [SerializeField]
        UnityEngine.UI.Button _historyListButton;// しょうかい履歴

        [SerializeField]
        Text _historyListText;

        [SerializeField]
        Text _isNotText;

        [SerializeField]
        Button _switchReceiveButton;// 受取モードボタン

        [SerializeField]
        Button _switchSellButton;// 売却モードボタン

        [SerializeField]
        PopupManager _objPopup;// ポップアップ管理

        [SerializeField]
        PresentScrollView _presentScrollView;//スクロールビュー本体
        
        [SerializeField]
        PresentSellPopupView _sellPopupView;	//売却ポップアップView

        /// <summary>
        /// モデル
        /// </summary>
        PresentModel _model;

        /// <summary>
        /// プレゼントしょうかい情報リスト
        /// </summary>
        PresentInfo[] _presentList;

        /// <summary>
        /// 現在のビューの状態
        /// </summary>
        ViewState _state;

        /// <summary>
        /// 売却するプレゼント
        /// </summary>
        PresentInfo _sellPresentInfo;

        /// <summary>
        /// Index of the present last received or sold on its own, consumed by getPresentList to
        /// recenter the scroll view and then reset to 0. With five items and the acted-on item at
        /// index 3, it holds 3 until the next refresh.
        /// </summary>
        int scrollPosition = 0;
        
        void InitPopup()
        {
            // ポップアップ
            _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);
            // Both popup entries share one list holding a single OK button, so each popup closes
            // through popUpClose. The keys ReceivePresent and SellPresent are the ones later
            // passed to openAnimetion to choose which popup opens.
            List<PopupButtonModel> popupButtons = new List<PopupButtonModel>();
            PopupButtonModelList popupList1 = new PopupButtonModelList();
            PopupButtonModelList popupList2 = new PopupButtonModelList();
            popupButtons.Add(new PopupButtonModel("OK", "btn_on",popUpClose));
            popupList1.setModel("ReceivePresent", "プレゼント受け取り", popupButtons);
            popupList2.setModel("SellPresent", "プレゼント売却", popupButtons);
            List<PopupButtonModelList> popupLists = new List<PopupButtonModelList>();
            popupLists.Add(popupList1);
            popupLists.Add(popupList2);
            _objPopup.setButtonModelList(popupLists);
        }
        /// <summary>
        /// Bound to the OK button of both popups defined in InitPopup.
        /// </summary>
        public void popUpClose()
        {
            _objPopup.closeAnimetion();
        }
        /// <summary>
        /// 初期化
        /// </summary>
        /// <returns></returns>
        public IObservable<Unit> initialize()
        {
            // The click handlers read _model when they fire, not at subscription time, so setModel
            // has to assign it before the first click. The bulk receive button passes the current
            // model, which bulkReceivingPresentApi stores again.
            _bulkReceivingButton.OnClickAsObservable()
                .Subscribe(_ => bulkReceivingPresent(_model))
                .AddTo(this);

            _bulkSellButton.OnClickAsObservable()
                .Subscribe(_ => BulkSellPresentOpenCautionPopup())
                .AddTo(this);

            _giftsListButton.OnClickAsObservable()
                .Subscribe(_ => _model.UpdatePresentType(PresentViewType.Gifts))
                .AddTo(this);

            _historyListButton.OnClickAsObservable()
                .Subscribe(_ => _model.UpdatePresentType(PresentViewType.History))
                .AddTo(this);

            _switchReceiveButton.OnClickAsObservable()
                .Subscribe(_ => _model.UpdateState(ViewState.Receive))
                .AddTo(this);

            _switchSellButton.OnClickAsObservable()
                .Subscribe(_ => _model.UpdateState(ViewState.Sell))
                .AddTo(this);

            // Defer postpones calling the sell popup's Initialize until WhenAll subscribes, so
            // nothing starts until the caller subscribes to the returned stream.
            IObservable<Unit>[] initializeStreams = new[]
                {
                    Observable.Defer(() => _sellPopupView.Initialize())
                };
            return Observable.WhenAll(initializeStreams).AsUnitObservable();
        }

        /// <summary>
        /// プレゼントしょうかいModelから各パネルModelをセットします
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public IEnumerator setModel(PresentModel model)
        {
            // The model is stored and every subscription is made before the first fetch, so events
            // raised during or after loading already reach their handlers.
            _model = model;
            InitPopup();
            SceneManager.Instance.slideInMainMenu(true, true);
            
            //タブ切り替え時のイベント登録
            _model.OnUpdateTabAsObservable()
                .Subscribe(x => changeTab(x))
                .AddTo(this);

            //プレゼント受取ボタンのイベント登録
            _model.OnClickGetPresentAsObservable()
                .Subscribe(x => getSinglePresent(x))
                .AddTo(this);

            //"売る"ボタンのイベント登録
            _model.OnClickSellPresentAsObservable()
                .Subscribe(x => OpenCautionPopup(x))
                .AddTo(this);

            //状態更新時のイベント登録
            _model.OnUpdateViewStateAsObservable()
                .Subscribe(x => ChangeStateButton(x))
                .AddTo(this);

            //売却イベント
            _sellPopupView.OnExecuteSellPresent()
                .Subscribe(x => SellPresentApi(x))
                .AddTo(this);

            //データ取得
            yield return _model.FetchPresentInfos().ToYieldInstruction();

			// The list is read only after the fetch has finished, since changeButtonImage needs it
			// for its empty checks. The scroll view is initialized last so it sees the loaded
			// data.
			_presentList = _model.GetPresentInfos();
			changeButtonImage();
            //スクロールビュー
            yield return _presentScrollView.Initialize(_model)
                .ToYieldInstruction();
        }

        /// <summary>
        /// 状態切り替えボタンの表示を変更する
        /// </summary>
        /// <param name="state"></param>
        void ChangeStateButton(ViewState state)
        {
            // The state is stored before the type change is requested, so any list refresh
            // triggered by that change builds the bulk and mode buttons for the new state.
            _state = state;

            //プレゼントタブへ切り替える
            _model.UpdatePresentType(PresentViewType.Gifts);
        }
        public void changeTab(PresentViewType type)
        {
            // StartCoroutine returns at the coroutine's first yield, which is the fetch, so _type
            // is already updated when changeButtonImage runs after that fetch completes.
            createPresentListApi();
            _type = type;
        }

        #region API

        /// <summary>
        /// プレゼントしょうかい情報リストを取得API
        /// </summary>
        public void createPresentListApi()
        {
            StartCoroutine(getPresentList());
        }
        IEnumerator getPresentList()
        {
            // Refreshes from the server, rebuilds the buttons, redraws through the model, then
            // centers the scroll view on scrollPosition and resets it to 0, so a later tab change
            // or bulk action starts at the top.
            yield return _model.FetchPresentInfos().ToYieldInstruction();

			_presentList = _model.GetPresentInfos();
			changeButtonImage();

            _model.updateView();
            _presentScrollView.CenterToItem(scrollPosition);
            scrollPosition = 0;
        }
        /// <summary>
        /// ウィンドウの切り替えボタンの状態を更新する
        /// </summary>
        void changeButtonImage()
        {
            // 一斉受取の時に表示する
            switch (_type)
            {
                // The active tab button becomes non-interactable and the other becomes
                // interactable. On the gifts list, only the bulk button matching the state is
                // shown, and only when the list has items; for example, gifts in sell mode with
                // zero presents hides both bulk buttons.
                case PresentViewType.Gifts:
                    _giftsListButton.interactable = false;
                    _historyListButton.interactable = true;
                    switch (_state)
                    {
                        case ViewState.Receive:
                            if (_presentList.Count() <= 0)
                            {
                                _bulkReceivingButton.SetActive(false);
                            }
                            else
                            {
                                _bulkReceivingButton.SetActive(true);
                            }
                            _bulkSellButton.SetActive(false);
                            break;
                        case ViewState.Sell:
                            if (_presentList.Count() <= 0)
                            {
                                _bulkSellButton.SetActive(false);
                            }
                            else
                            {
                                _bulkSellButton.SetActive(true);
                            }
                            _bulkReceivingButton.SetActive(false);
                            break;
                    }
                    break;
                // The history list never shows either bulk button, whatever the state.
                case PresentViewType.History:
                    _giftsListButton.interactable = true;
                    _historyListButton.interactable = false;
                    _bulkReceivingButton.SetActive(false);
                    _bulkSellButton.SetActive(false);
                    break;
            }
            
            // Independently of the list type, the mode button for the current state is disabled,
            // so only the other mode can be chosen.
            switch (_state)
            {
                case ViewState.Receive:
                    _switchReceiveButton.interactable = false;
                    _switchSellButton.interactable = true;
                    break;
                case ViewState.Sell:
                    _switchReceiveButton.interactable = true;
                    _switchSellButton.interactable = false;
                    break;
            }
        }

        /// <summary>
        /// 一斉受取
        /// </summary>
        /// <param name="model"></param>
        public void bulkReceivingPresent(PresentModel model)
        {
            StartCoroutine(bulkReceivingPresentApi(model));
        }
        IEnumerator bulkReceivingPresentApi(PresentModel model)
        {
            _model = model;
            Dictionary<string, object> param = new Dictionary<string, object>();
            // ALL_GET requests every present at once. User information is refetched only on
            // success, but the list is refetched in either case once the request coroutine ends.
            param.Add("type", "ALL_GET");
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_SEND_PRESENT
                                                                                , (ApiResult result) =>
                {
                    if (result._isSuccess)
                    {
                        StartCoroutine(SceneManager.Instance.userInformationApi());
                    }
                }
                , param));
            createPresentListApi();
        }

        /// <summary>
        /// 単体の受け取り
        /// </summary>
        /// <param name="info"></param>
        void getSinglePresent(PresentInfo info)
        {
            StartCoroutine(receivePresentApi(info));
        }
        IEnumerator receivePresentApi(PresentInfo info)
        {
            // Finds the index of the received present for scrollPosition. The loop does not stop
            // early, so if several entries shared the id the last index would win. Lists of three
            // or fewer items fall back to 0.
            int ListNum = 0;
            foreach (var tmp in _presentList)
            {
                if (tmp._id == info._id)
                {
                    scrollPosition = ListNum;
                }
                ++ListNum;
            }
            if(_presentList.Count() <= 3)
            {
                scrollPosition = 0;
            }
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("type", "SINGLE");
            param.Add("pid", info._id);
            // resultAccessCheck is set by the request callback, which is why it is read only after
            // the request coroutine has been awaited.
            ApiResult resultAccessCheck = null;
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_SEND_PRESENT
                                                                                , (ApiResult result) =>
                                                                                {
                        resultAccessCheck = result;
                                                                                }
                                                                                , param));
            // An empty process message leads to the result popup, which shows a blank line
            // followed by the server's message, along with a user information refresh.
            if (string.IsNullOrEmpty(resultAccessCheck._processMessage))
            {
                List<string> msg = new List<string>(){string.Empty,resultAccessCheck._apiMessage };
                NodeInfoList infoList = CreatePopUp(msg);
                StartCoroutine(SceneManager.Instance.userInformationApi());
                StartCoroutine(_objPopup.openAnimetion("ReceivePresent", infoList, false));
            }
            // The list is refetched whatever the outcome, which also consumes scrollPosition.
            createPresentListApi();
        }
        /// <summary>
        /// プレゼント売却注意Popupを出します
        /// </summary>
        void BulkSellPresentOpenCautionPopup()
        {
            // The key All tells SellPresentApi, which receives it through the sell popup's execute
            // event subscribed in setModel, to run the bulk sale instead of a single one.
            string formatMessage = "\n\nN・R以下の選手を引退、装備を売却します。\n\n本当によろしいですか？";

            _sellPopupView.SetNoticeText(formatMessage);
            _sellPopupView.SetActionKey(SellType.All);
            _sellPopupView.Open();
        }

        /// <summary>
        /// プレゼント売却注意Popupを出します
        /// </summary>
        /// <param name="info"></param>
        void OpenCautionPopup(PresentInfo info)
        {
            // The present is kept in _sellPresentInfo until SingleSellPresentInternal runs; a null
            // present opens nothing.
            _sellPresentInfo = info;
            if (_sellPresentInfo != null)
            {
                string name = string.Empty;
                int rarity = 0;
                string formatMessage = string.Empty;

                // Cards and equipment are looked up in their masters for name and rarity; any
                // other send type leaves the message empty and the rarity at 0.
                switch (info._type)
                {
                    case PresentInfo.SendType.CARD:
                        CardMasterData card = CardMaster.GetMasterByCardId(info._sendId);
                        name = card.Name;
                        rarity = card.Rarity;
                        formatMessage = "\n\n" + name +
                                        "\n\nを引退します。本当によろしいですか？";
                        break;
                    case PresentInfo.SendType.EQUIPMENT:
                        EquipmentMasterData equipment = EquipmentMaster.GetMasterByEquipmentId(info._sendId);
                        name = equipment.Name;
                        rarity = equipment.Rarity;
                        formatMessage = "\n\n" + name +
                                        "\n\nを売却します。本当によろしいですか？";
                        break;
                }

                // A rarity of 21 or more adds a red warning line above the confirmation text.
                if(rarity >= 21)
                {
                    formatMessage = "\n<color=#FF0000>※SR以上のレアリティが選択されています</color>" + formatMessage;
                }

                _sellPopupView.SetNoticeText(formatMessage);
                _sellPopupView.SetActionKey(SellType.Single);
                _sellPopupView.Open();
            }
        }

        /// <summary>
        /// 売却処理を実行
        /// </summary>
        void SellPresentApi(SellType type)
        {
            //売却処理
            switch (type)
            {
                // Single uses the present stored by OpenCautionPopup; All needs no present.
                case SellType.Single:
                    StartCoroutine(SingleSellPresentInternal(_sellPresentInfo));
                    break;
                case SellType.All:
                    StartCoroutine(BulkSellPresentInternal());
                    break;
            }
        }

        /// <summary>
        /// 1個売却処理
        /// </summary>
        /// <returns></returns>
        IEnumerator SingleSellPresentInternal(PresentInfo info)
        {
            // Uses the same index search as receivePresentApi: the matching entry's position
            // becomes scrollPosition, reset to 0 when the list has three or fewer items.
            int ListNum = 0;
            foreach (var tmp in _presentList)
            {
                if (tmp._id == info._id)
                {
                    scrollPosition = ListNum;
                }
                ++ListNum;
            }
            if (_presentList.Count() <= 3)
            {
                scrollPosition = 0;
            }
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("type", "SINGLE");
            param.Add("pid", info._id);

            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_SELL_PRESENT
                                                                                , (ApiResult result) =>
                                                                                {

                                                                                    // On success, the response data is deserialized into
                                                                                    // PresentSellInfo for the gold total, and the
                                                                                    // message names the card or equipment from its
                                                                                    // master, covering the same two types as the caution
                                                                                    // popup.
                                                                                    if (result._isSuccess)
                                                                                    {
                                                                                        PresentSellInfo.Response data = new PresentSellInfo.Response();
                                                                                        data.DeSerialize(result._data);
                                                                                        PresentSellInfo presentSInfo = new PresentSellInfo(data);
                                                                                        // 表示情報の作成
                                                                                        string apiMessage = string.Empty;
                                                                                        string name = string.Empty;

                                                                                        switch (info._type)
                                                                                        {
                                                                                            case PresentInfo.SendType.CARD:
                                                                                                CardMasterData card = CardMaster.GetMasterByCardId(info._sendId);
                                                                                                name = card.Name;
                                                                                                apiMessage = name + "を引退しました";
                                                                                                break;
                                                                                            case PresentInfo.SendType.EQUIPMENT:
                                                                                                EquipmentMasterData equipment = EquipmentMaster.GetMasterByEquipmentId(info._sendId);
                                                                                                name = equipment.Name;
                                                                                                apiMessage = name + "を売却しました";
                                                                                                break;
                                                                                        }

                                                                                        // Three popup lines: a blank spacer, the sold
                                                                                        // message and the gold earned. _sellPresentInfo is
                                                                                        // cleared only on success, so a failed sale keeps
                                                                                        // it.
                                                                                        List<string> msg = new List<string>() { string.Empty, apiMessage, "獲得ゴールド：" + presentSInfo.TotalPrice };
                                                                                        NodeInfoList infoList = CreatePopUp(msg);
                                                                                        StartCoroutine(SceneManager.Instance.userInformationApi());
                                                                                        StartCoroutine(_objPopup.openAnimetion("SellPresent", infoList, false));
                                                                                        _sellPresentInfo = null;
                                                                                    }
                                                                                }
                                                                                , param));
            // The refetch runs whether or not the sale succeeded; the trailing yield adds one
            // frame before the coroutine ends.
            createPresentListApi();
            yield return null;
        }

        /// <summary>
        /// 一括売却処理
        /// </summary>
        /// <returns></returns>
        IEnumerator BulkSellPresentInternal()
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            // ALL_SELL requests the bulk sale. Unlike the single sale, its popup shows the
            // server's own message instead of one built from master data.
            param.Add("type", "ALL_SELL");
            yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.EXE_SELL_PRESENT
                                                                                , (ApiResult result) =>
                                                                                {
                                                                                    if (result._isSuccess)
                                                                                    {
                                                                                        PresentSellInfo.Response data = new PresentSellInfo.Response();
                                                                                        data.DeSerialize(result._data);
                                                                                        PresentSellInfo presentSInfo = new PresentSellInfo(data);

                                                                                        List<string> msg = new List<string>() { string.Empty, result._apiMessage, "獲得ゴールド：" + presentSInfo.TotalPrice };
                                                                                        NodeInfoList infoList = CreatePopUp(msg);
                                                                                        StartCoroutine(SceneManager.Instance.userInformationApi());
                                                                                        StartCoroutine(_objPopup.openAnimetion("SellPresent", infoList, false));
                                                                                    }
                                                                                }
                                                                                , param));
            createPresentListApi();
        }

        /// <summary>
        /// ポップアップ
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        NodeInfoList CreatePopUp(List<string> msg)
        {
            // Each string becomes one popup node holding a centered text view, in list order. An
            // empty string still produces a node, which is how the callers get a blank leading
            // line; three strings give three nodes.
            NodeInfoList infoList = new NodeInfoList();
            foreach (var apiMessage in msg)
            {
                CreateTextModel createTextModels = new CreateTextModel();
                createTextModels.DeSerialize(CreateText.createPopupText(apiMessage, Defs.ALIGNMENT_CENTER));
                NodeInfo infoModelMessage = new NodeInfo();
                infoModelMessage._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_API_TEXT_VIEW;
                infoModelMessage._nodeDataList.Add(new NodeInfo.NodeData { _prfabName = DefsClient.NodeDataPrefabPaths.TEXT, _data = createTextModels });
                infoList._nodeInfoList.Add(infoModelMessage);
            }
            return infoList;
        }
        #endregion
    }
}
