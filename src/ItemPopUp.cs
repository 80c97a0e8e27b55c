/*
 * Runs the recovery popup flow from instantiation to destruction. openPopup instantiates the
 * prefab, stores the subcategory and callbacks, and starts a coroutine that fetches the user's
 * item list, loads item asset bundles for every distinct item id, then calls Initialize.
 * Initialize builds the node-list builder, hands the model to ItemUseManager, prepares the list,
 * result and diamond popups, and opens the first confirmation popup. The item button leads to the
 * item list, and the diamond button leads to a confirmation whose OK sends a recovery request. A
 * successful reply shows the result popup, whose Close runs the execution callback and destroys
 * the object after the close animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Torrenia.Fc;

/// <summary>
/// アイテムポップ　管理クラス
/// </summary>
public class ItemPopUp : MonoBehaviour
{
    /// <summary>
    /// ポップアップ状態管理
    /// </summary>
    public enum EndState
    {
        /// <summary>
        /// closePopup runs _executionCallBack for Execution and _cancelCallBack for Cancel,
        /// skipping whichever callback is null.
        /// </summary>
        Execution,
        Cancel,
    }

    /// <summary>
    /// ポップアップ-回復アイテムを使用する確認
    /// </summary>
    [SerializeField]
    private PopupManager _objPopupItemConfirmation;

    /// <summary>
    /// ポップアップ-回復アイテム一覧
    /// </summary>
    [SerializeField]
    private PopupManager _objPopupItemList;

    /// <summary>
    /// ポップアップ-ダイヤ消費確認
    /// </summary>
    [SerializeField]
    private PopupManager _objPopupDiamondConfirmation;

    /// <summary>
    /// ポップアップ-回復結果
    /// </summary>
    [SerializeField]
    private PopupManager _objPopupResult;

    /// <summary>
    /// アイテム回復の制御クラス
    /// </summary>
    [SerializeField]
    private ItemUseManager _itemUseManager;

    /// <summary>
    /// ネスト作成
    /// </summary>
    private CreateItemPopUpNodeList _createNodeList;

    /// <summary>
    /// 回復を実行したときのコールバック
    /// </summary>
    private System.Action _executionCallBack;

    /// <summary>
    /// 回復をキャンセルした時のコールバック
    /// </summary>
    private System.Action _cancelCallBack;

    /// <summary>
    /// ビューに使用されているカテゴリ
    /// </summary>
    public ItemModel.Category _selectViewCategory { get; set; }

    /// <summary>
    /// ビューに使用されているサブカテゴリ
    /// </summary>
    public ItemModel.SubCategory _selectViewSubCategory { get; set; }

    /// <summary>
    /// ユーザーが持っているアイテムの情報
    /// </summary>
    public ItemUserListModel _itemUserListModel { get; set; }

    /// <summary>
    /// ポップアップ表示
    /// </summary>
    /// <param name="parent">親オブジェクト</param>
    /// <param name="subCategory">指定先表示</param>
    /// <param name="executionCallBack">回復実行時のコールバック</param>
    /// <param name="cancelCallBack">回復キャンセル時のコールバック</param>
    public static void openPopup(
        Transform parent,
        ItemModel.SubCategory subCategory = ItemModel.SubCategory.None, 
        System.Action executionCallBack = null,
        System.Action cancelCallBack = null)
    {
        GameObject obj = Instantiate(Resources.Load<GameObject>(DefsClient.PopupPrefabPaths.ITEM_POPUP)) as GameObject;
        obj.transform.SetParent(parent);
        var pup = obj.GetComponent<ItemPopUp>();
        // Category is always RECOV, the only category CreateItemPopUpNodeList fills items for.
        pup._selectViewCategory = ItemModel.Category.RECOV;
        pup._selectViewSubCategory = subCategory;
        pup._executionCallBack = executionCallBack;
        pup._cancelCallBack = cancelCallBack;
        // Nothing is shown yet. Initialize, which opens the first popup, runs at the end of the
        // fetch coroutine started here.
        pup.getUserItemList();
    }

    /// <summary>
    /// ユーザーが持つアイテム情報を取得
    /// </summary>
    private void getUserItemList()
    {
        StartCoroutine(getUserItemListApi());
    }

    /// <summary>
    /// ユーザーが持つアイテム情報を取得
    /// </summary>
    /// <returns>IEnumerator</returns>
    private IEnumerator getUserItemListApi()
    {
        ApiResult callBack = null;

        // Waits for the request coroutine. The lambda keeps the result so it can be read after the
        // yield.
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.
            requestApi(Api.Url.GET_USER_ITEM_LIST, (result) => { callBack = result; }));

        _itemUserListModel = new ItemUserListModel();
        _itemUserListModel.DeSerialize(callBack._data);

        // Collects distinct ids from the evolution and recovery lists in first-seen order. For
        // example, evolution [3,5] and recovery [5,7] give [3,5,7].
        var itemIdList = new List<int>();

        // 進化アイテム
        foreach(var tmp in _itemUserListModel._evoList)
        {
            if(!itemIdList.Contains(tmp._itemId))
            {
                itemIdList.Add(tmp._itemId);
            }
        }

        // 回復アイテム
        foreach (var tmp in _itemUserListModel._recovList)
        {
            if (!itemIdList.Contains(tmp._itemId))
            {
                itemIdList.Add(tmp._itemId);
            }
        }

        // Initialize runs only after the bundle load coroutine has completed.
        yield return StartCoroutine(CommonObject.Instance._ItemAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.Item, itemIdList, true));
        Initialize(callBack);
    }

    /// <summary>
    /// ポップアップを開くスクリプト
    /// </summary>
    /// <param name="self">設定したパラメーターが登録されてる</param>
    public void startOpenPopUpAnimation(object self)
    {
        // The argument is ignored, and the list popup transitions with no follow-up action.
        _objPopupItemList.transitionPopUp(null);
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <param name="callback">コールバック</param>
    private void Initialize(ApiResult callback)
    {
        // The model is rebuilt from the same reply. It must be set before the builder is
        // constructed, because the builder's constructor reads its recovery list.
        _itemUserListModel = new ItemUserListModel();
        _itemUserListModel.DeSerialize(callback._data);
        _createNodeList = new CreateItemPopUpNodeList(this, _itemUseManager);
        // The manager receives this popup before init. The three popups are set up before
        // openItemConfirmation shows the first one, because the buttons wired there lead into
        // them.
        _itemUseManager._itemPopup = this;
        _itemUseManager.init(_itemUserListModel, popupOpenExecutionItemResult,_objPopupItemList);
        initItemListPopup();
        initResultPopup();
        initDiamondConfirmationPopup();
        openItemConfirmation();
    }

    /// <summary>
    /// ポップアップ終了処理
    /// </summary>
    /// <param name="manager">PopupManager</param>
    /// <param name="state">EndState</param>
    public void closePopup(PopupManager manager, EndState state)
    {
        // Destruction is scheduled from the close animation callback, using the time it reports.
        // The state callback runs right here and does not wait for that.
        manager.closeAnimetion((time) =>
        {
            StartCoroutine(destroyPopupObject(time));
        });

        switch (state)
        {
            case EndState.Execution:
                if (_executionCallBack != null)
                {
                    _executionCallBack();
                }
                break;
            case EndState.Cancel:
                if (_cancelCallBack != null)
                {
                    _cancelCallBack();
                }
                break;
        }
    }

    /// <summary>
    /// ポップアップ-アイテム一覧初期化
    /// </summary>
    private void initItemListPopup()
    {
        _objPopupItemList.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_MIDDLE);

        var buttonArray = new List<PopupButtonModel>()
        {
            new PopupButtonModel(DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, () =>
            {
                // Cancel returns to the confirmation popup by passing its openAnimetion as the
                // follow-up.
                _objPopupItemList.transitionPopUp(_objPopupItemConfirmation.openAnimetion);
            }),
        };

        _objPopupItemList.setPopupButtonData
            (PopupManager.PopupKey.ItemPopup, "回復アイテム一覧", buttonArray);
    }

    /// <summary>
    /// ポップアップ-回復结果初期化
    /// </summary>
    private void initResultPopup()
    {
        _objPopupResult.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);

        var buttonArray = new List<PopupButtonModel>()
        {
            new PopupButtonModel(DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, () =>
            {
                // Close on the result popup counts as a completed recovery, so it ends with
                // EndState.Execution.
                closePopup(_objPopupResult, EndState.Execution);
            }),
        };

        _objPopupResult.setPopupButtonData
            (PopupManager.PopupKey.ItemPopup, "アイテム使用結果", buttonArray);
    }

    /// <summary>
    /// ポップアップ-カウント確認初期化
    /// </summary>
    private void initDiamondConfirmationPopup()
    {
        _objPopupDiamondConfirmation.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);

        var buttonArray = new List<PopupButtonModel>()
        {
            new PopupButtonModel(DefsStr.PopupButtonText.CANCEL, DefsClient.CommonSpriteNames.BTN_OFF, () =>
            {
                // Cancel returns to the confirmation popup in the same way as the item list does.
                _objPopupDiamondConfirmation.transitionPopUp(_objPopupItemConfirmation.openAnimetion);
            }),

            new PopupButtonModel(DefsStr.PopupButtonText.OK, DefsClient.CommonSpriteNames.BTN_ON,
            () =>
            {
                // AP sends the action point recovery URL, and every other subcategory sends the
                // battle point one. The reply goes to executionItemResult.
                string url = _selectViewSubCategory == ItemModel.SubCategory.AP ?
                    Api.Url.EXE_USE_ITEM_RECOVERY_ACTION_PT : Api.Url.EXE_USE_ITEM_RECOVERY_BATTLE_PT;
                StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(url, executionItemResult));
               })
        };

        _objPopupDiamondConfirmation.setPopupButtonData
            (PopupManager.PopupKey.ItemPopup, DefsStr.ConceptName.ITEM + "使用確認", buttonArray);
    }

    /// <summary>
    /// アイテムの使用に進む前の確認ポップアップ
    /// </summary>
    private void openItemConfirmation()
    {
        _objPopupItemConfirmation.createPopupViewPrefab(DefsClient.PopupPrefabPaths.ITEM_CONFIRMARION);

        var buttonArray = new List<PopupButtonModel>()
        {
            new PopupButtonModel(DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, () =>
            {
                // Closing from here is a cancel, so only _cancelCallBack runs.
                closePopup(_objPopupItemConfirmation, EndState.Cancel);
            }),
        };

       // The title reads スタミナ for AP and BP for anything else, None included.
       string text = _selectViewSubCategory == ItemModel.SubCategory.AP ?
            "スタミナ" : "BP";

        _objPopupItemConfirmation.setPopupButtonData
            (PopupManager.PopupKey.ItemPopup , text + "回復", buttonArray);

        // Must run before createItemConfirmationPopUp below, because it adds the warning lines
        // that call copies into the text.
        initItenConfirmationButton();

        StartCoroutine(_objPopupItemConfirmation.openAnimetion
            (PopupManager.PopupKey.ItemPopup, _createNodeList.createItemConfirmationPopUp()));
    }

    /// <summary>
    /// 回復を確認するボタンを初期化する
    /// </summary>
    private void initItenConfirmationButton()
    {
        System.Action diaAction = null;

        System.Action itemAction = null;

        // 所持してるか
        bool hasItem = _selectViewSubCategory == ItemModel.SubCategory.AP ?
            _itemUserListModel._hasAPItem : _itemUserListModel._hasBPItem;

        // Without the item, itemAction stays null. That makes ItemConfirmationButtonController
        // grey out the item button, and a warning line is queued.
        if (hasItem)
        {
            // Leaves the confirmation popup and opens the item list with one banner per owned
            // item.
            itemAction =　() =>
                {
                    _objPopupItemConfirmation.transitionPopUp(() =>
                    {
                        StartCoroutine(_objPopupItemList.openAnimetion(PopupManager.PopupKey.ItemPopup,
                        _createNodeList.createNodeInfoListByItemUserList()));
                    });
                };
        }
        else
        {
            _createNodeList._warningMsg.Add("<color=red>アイテムを所持していません</color>");
        }

        // ダイヤがあるか
        if (SingletonMonoBehaviour<SceneManager>.Instance._PaidItemsPoint > 0)
        {
            // With diamonds, the button leads to the diamond confirmation, which shows the counts
            // before and after.
            diaAction =() =>
                {
                    _objPopupItemConfirmation.transitionPopUp(() =>
                    {
                        StartCoroutine(_objPopupDiamondConfirmation.openAnimetion(PopupManager.PopupKey.ItemPopup,
                        _createNodeList.createNodeInfoListUseItemPopup()));
                    });
                };
        }
        else {
            // With no diamonds, the button still works, but it closes the popup and pushes the
            // Purchase scene.
            _createNodeList._warningMsg.Add("<color=red>虹ダイヤを所持していません</color>");

            // 購入ページへ遷移
            diaAction = () =>
            {
                _objPopupItemConfirmation.closeAnimetion();
                SingletonMonoBehaviour<SceneManager>.Instance.
                pushScene(SceneManager.Scenes.Purchase);
            };
        }

        // Finds the controller among this object's children and hands it both actions.
        GetComponentInChildren<ItemConfirmationButtonController>().Init(_selectViewSubCategory, diaAction, itemAction);
    }

    /// <summary>
    /// 回復実行用
    /// </summary>
    /// <param name="request">リクエストデータ</param>
    private void executionItemResult(ApiResult request)
    {
        // Only a successful request with OK status refreshes user data and moves on to the result
        // popup. Any other reply leaves the diamond confirmation open.
        if (request._isSuccess && request._processStatus == ApiResult.PROCESS_STATUS.OK)
        {
            StartCoroutine(SingletonMonoBehaviour<SceneManager>.Instance.userInformationApi());
            _objPopupDiamondConfirmation.transitionPopUp(() =>
            {
                StartCoroutine(_objPopupResult.openAnimetion(PopupManager.PopupKey.ItemPopup, _createNodeList.createNodeInfoListUseItemResultPopup()));
            });
        }
    }

    private void popupOpenExecutionItemResult(ApiResult request)
    {
    }

    /// <summary>
    /// ポップアップ破壊
    /// </summary>
    /// <param name="time">破壊時間</param>
    /// <returns>IEnumerator</returns>
    private IEnumerator destroyPopupObject(float time)
    {
        // Waiting the reported time lets the close animation finish before the whole popup object
        // is destroyed, child popups included.
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }
}
