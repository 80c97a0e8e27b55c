/*
 * Runs the in-app purchase scene: it lists the products on sale as banners, confirms and starts a
 * purchase, reports the result, and gates the scene behind a one-time age check. Awake subscribes
 * to the shared purchase manager's product-update, purchase-complete and restore streams.
 * openScene then registers the four popup button sets and waits for the product query, so each
 * later update rebuilds the banner list through createListStart. Tapping a banner stores its
 * product in fields that the confirm popup and actionPopupButtonPurchaseUp read. A loading
 * indicator started before a purchase or query is ended by OnPurchaseComplete, OnPurchaseRestore
 * or the error paths. openAnimation holds the slide-in animation until the age-verification
 * PlayerPrefs key exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torrenia.Fc.InAppPurchasing;
using Torrenia.Fc.LoginBonus;
using Modules.InAppPurchasing;
using UniRx;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Purchase : MonoBehaviourBase
{
    public CreatePurchaseItemBannerModel[] PurchaseItems { get; private set; }

    [SerializeField] private Navigation _objNavigation;
    [SerializeField] private CreateNodeList _objCreateList;
    [SerializeField] private PopupManager _objPopup;
    [SerializeField] private GameObject _objSlideItem;
    [SerializeField] private GameObject _confirmationObj;
    [SerializeField] private DescriptionPopupView _popUpView;

    /// <summary>
    /// Product id of the banner last tapped; actionPopupButtonPurchaseUp passes it to Purchase.
    /// </summary>
    private string _product_listString;

    /// <summary>
    /// Display name of the banner last tapped, shown in both the confirm popup and the completion
    /// popup.
    /// </summary>
    private string _product_nameString;

    private string _product_description;

    private string _product_imageUrl;

    private int _product_price;

    /// <summary>
    /// Age choice received in ageCheckCompletion, held until ageCheckOK passes it to the
    /// confirmation view.
    /// </summary>
    private bool _youth;

    /// <summary>
    /// Set whenever an error popup that leads back to the shop is shown.
    /// </summary>
    private bool isError;
    /// <summary>
    /// PaymentCheck stops and shows the network error popup once this reaches 5.
    /// </summary>
    private int requestCnt;
    private string paymentId;

    /// <summary>
    /// The user id as text, written to PlayerPrefs as the payload only when no payload is stored
    /// yet.
    /// </summary>
    private string KEY_PAYLOAD;

    private string mPayload;

    /// <summary>
    /// Read from the cache in Awake; when true, openScene points the back button at the
    /// PurchaseItem scene.
    /// </summary>
    private bool _isBeginner;

    /// <summary>
    /// Text taken from the purchase manager while the list is built, then handed to the description
    /// popup.
    /// </summary>
    private string _description;

    private void Awake()
    {
        var purchaseManager = Torrenia.Fc.CommonObject.Instance.PurchaseManager;

        // Each product update runs OnProductsUpdateComplete as a coroutine, and that rebuilds the
        // banner list; AddTo ties the subscription to this component's lifetime.
        purchaseManager.OnProductsUpdateAsObservable()
            .SelectMany(_ => Observable.FromCoroutine(OnProductsUpdateComplete))
            .Subscribe()
            .AddTo(this);

        // Subscribe activates the stream so that Do runs OnPurchaseComplete for every purchase
        // result.
        purchaseManager.OnPurchaseCompleteAsObservable()
            .Do(x => OnPurchaseComplete(x))
            .Subscribe()
            .AddTo(this);

        purchaseManager.OnPurchaseRestoreAsObservable()
            .SelectMany(x => Observable.FromCoroutine(() => OnPurchaseRestore(x)))
            .Subscribe()
            .AddTo(this);

        _popUpView.Initialize();

        // A missing flag is stored as false, so that later reads, including the unboxing cast,
        // always find a bool.
        if (Cache.getInstance().get(DefsCache.Purchase.IS_BEGINNER) != null)
        {
            this._isBeginner = (bool) Cache.getInstance().get(DefsCache.Purchase.IS_BEGINNER);
        }
        else
        {
            Cache.getInstance().set(DefsCache.Purchase.IS_BEGINNER, false);
            this._isBeginner = false;
        }
    }

    void Start()
    {
        this.KEY_PAYLOAD = UserInfo.getUserId().ToString();
        // The first run saves the current user id; later runs reuse the saved value even if the
        // user id has since changed.
        if (PlayerPrefs.HasKey(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.KEY_PAYLOAD.ToString()))
        {
            mPayload = PlayerPrefs.GetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.KEY_PAYLOAD.ToString());
        }
        else
        {
            PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.KEY_PAYLOAD.ToString(), KEY_PAYLOAD);
            PlayerPrefs.Save();
            mPayload = KEY_PAYLOAD;
        }
    }

    /// <summary>
    /// シーンを開く処理
    /// </summary>
    /// <returns></returns>
    public override IEnumerator openScene()
    {
        // A beginner's back button goes to the PurchaseItem scene rather than its usual target.
        if (this._isBeginner)
        {
            SceneManager.Instance._ObjBackButton.changeNextSceneName(BackSceneButton.SceneNames.PurchaseItem);
        }

        var purchaseManager = Torrenia.Fc.CommonObject.Instance.PurchaseManager;

        SceneManager.Instance.slideInMainMenu(true);
        // The popup prefab is created before the button sets are registered on it.
        _objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);

        // Each set is registered under a key: purchasePop (cancel, or OK to buy), confirmationPop
        // (OK), agecheckPop (no reopens the age check, yes accepts it) and backshopPop (close
        // returns to the Shop scene). Later openAnimetion calls use these same keys.
        var modelList = new List<PopupButtonModelList>();
        var modelBox1 = new PopupButtonModelList();
        var buttonList1 = new List<PopupButtonModel>();
        var modelBox2 = new PopupButtonModelList();
        var buttonList2 = new List<PopupButtonModel>();
        var modelBox3 = new PopupButtonModelList();
        var buttonList3 = new List<PopupButtonModel>();
        var modelBox4 = new PopupButtonModelList();
        var buttonList4 = new List<PopupButtonModel>();
        buttonList1.Add(new PopupButtonModel("キャンセル", "btn_off", _objPopup.closeAnimetion));
        buttonList1.Add(new PopupButtonModel("OK", "btn_on", actionPopupButtonPurchaseUp));
        buttonList2.Add(new PopupButtonModel("OK", "btn_on", _objPopup.closeAnimetion));
        buttonList3.Add(new PopupButtonModel("いいえ", "btn_off", ageCheckNO));
        buttonList3.Add(new PopupButtonModel("はい", "btn_on", ageCheckOK));
        buttonList4.Add(new PopupButtonModel("閉じる", "btn_on", backShop));
        modelBox1.setModel("purchasePop", "確認", buttonList1);
        modelBox2.setModel("confirmationPop", "購入完了", buttonList2);
        modelBox3.setModel("agecheckPop", "年齢選択", buttonList3);
        modelBox4.setModel("backshopPop", "通信エラー", buttonList4);
        modelList.Add(modelBox1);
        modelList.Add(modelBox2);
        modelList.Add(modelBox3);
        modelList.Add(modelBox4);
        _objPopup.setButtonModelList(modelList);

        //ロード開始
        SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();

        // The scene waits here until the product query finishes.
        yield return purchaseManager.UpdateProducts().ToYieldInstruction();

        // When purchases are left pending, a restore is attempted. If it reports
        // UseRestoreTransactions, loading stays visible until OnPurchaseRestore ends it; with no
        // pending products, loading ends right away.
        if (purchaseManager.PendingProducts.Any())
        {
            var reason = purchaseManager.Restore();

            if (reason == FcPurchaseManager.BuyFailureReason.UseRestoreTransactions)
            {
                SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();
            }
        }
        else
        {
            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();
        }
    }

    /// <summary>
    /// This is a coroutine only so that the SelectMany in Awake can chain it.
    /// </summary>
    private IEnumerator OnProductsUpdateComplete()
    {
        createListStart();
        yield break;
    }

    /// <summary>
    /// Loading ends for every result, but the completion popup opens only when the result carries
    /// no failure reason.
    /// </summary>
    private void OnPurchaseComplete(PurchaseResult purchaseResult)
    {
        //ロード終了
        SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();

        if (purchaseResult.Reason == null)
        {
            actionConfirmationPop();
        }
    }

    private IEnumerator OnPurchaseRestore(Product product)
    {
        //ロード終了
        SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();
        yield break;
    }

    /// <summary>
    /// Runs only after the tutorial is cleared. It requests login bonus info with shop=1. When the
    /// reply has a normal bonus index above 0 or any event bonus, it caches the model under
    /// "LoginBonusModel" and pushes the LoginBonusAnim scene.
    /// </summary>
    public IEnumerator GetBillLoginBonus()
    {
        if (SceneManager.Instance._isTutorialClear)
        {
            ApiResult callback = null;

            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("shop", 1);

            yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_LOGINBONUS_INFO, (ApiResult result) =>
            {
                callback = result;
            }, param));

            // The callback variable is filled by the lambda while requestApi runs, so it is read
            // only after the yield.
            if (callback._isSuccess)
            {
                var bonusModel = new LoginBonusModel();
                bonusModel.DeSerialize(callback._data);

                if (bonusModel._normalInfo._bonusIndex > 0 || bonusModel._eventInfo.Count > 0)
                {
                    Lg.d("ログボ走ってます。");
                    Cache.getInstance().set("LoginBonusModel", bonusModel);
                    SceneManager.Instance.pushScene(SceneManager.Scenes.LoginBonusAnim);
                }

                Lg.d("ログボスルーしました");
            }
        }
    }

    private void backShop()
    {
        _objPopup.closeAnimetion();
        SceneManager.Instance.pushScene(SceneManager.Scenes.Shop);
    }

    /// <summary>
    /// Opens the backshopPop popup, built from the rows the caller supplies.
    /// </summary>
    private void actionBackShopPop(List<Dictionary<string, object>> textDataList)
    {
        StartCoroutine(_objPopup.openAnimetion("backshopPop", createBackShopPopUp(textDataList)));
    }


    /// <summary>
    /// シーンが開いた後の処理
    /// </summary>
    /// <returns></returns>
    public override IEnumerator openAnimation()
    {
        // On the first visit, before any age verification is stored, the age check must finish
        // before the navigation and slide item animate in.
        if (!PlayerPrefs.HasKey(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AGE_VERIFICATION.ToString()))
        {
            yield return StartCoroutine(confirmationPopStart());
        }
        _objNavigation.animetionInSide(true);
        _objSlideItem.GetComponent<SlideItem>().animetionInSide();
        yield return null;
    }

    /// <summary>
    /// 初回年齢確認処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator confirmationPopStart()
    {
        // After opening the confirmation view, this checks once per frame and ends only when the
        // age-verification key exists.
        _confirmationObj.GetComponent<ConfirmationView>().openConfirmationPop();
        while (!PlayerPrefs.HasKey(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AGE_VERIFICATION.ToString()))
        {
            yield return null;
        }
    }

    /// <summary>
    /// Old banners are deleted first, so repeated product updates do not stack up. Prepare runs
    /// after create because _description is set while the list is built.
    /// </summary>
    public void createListStart()
    {
        _objCreateList.deleteCreateList();

        _objCreateList.create(createListPurchaseOpenList());
        _popUpView.Prepare(_description);
    }

    /// <summary>
    /// Reads the products on sale again; the banner list is rebuilt when the update completes.
    /// </summary>
    public void reloadItem()
    {
        // A rebuild follows through the product-update subscription made in Awake.
        Torrenia.Fc.CommonObject.Instance.PurchaseManager.UpdateProducts().Subscribe().AddTo(this);
    }

    /// <summary>
    /// Reads the purchase list again and hands its product ids to the store's purchase manager,
    /// so that the products can be bought again after a failed purchase.
    /// </summary>
    public IEnumerator getPurchaseOpenListApi()
    {
        // callback is filled by the request lambda and read after the request coroutine finishes.
        ApiResult callback = null;
        yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_PURCHASE_OPEN_LIST, (ApiResult result) =>
        {
            callback = result;
        }));

        if (callback._isSuccess)
        {
            SingletonMonoBehaviour<PurchaseManager>.Instance.SetProductKey(callback);
        }
    }

    /// <summary>
    /// シーンが閉じる処理
    /// </summary>
    /// <returns></returns>
    public override IEnumerator closeScene(SceneManager.Scenes nextScene)
    {
        // The beginner flag is cleared, so the next visit keeps the default back target. The scene
        // then waits as long as the slide item's exit animation reports.
        Cache.getInstance().set(DefsCache.Purchase.IS_BEGINNER, false);
        _objNavigation.animetionOutSide();
        yield return new WaitForSeconds(_objSlideItem.GetComponent<SlideItem>().animetionOutSide());
    }

    private void actionPurchaseBannerButon(object self)
    {
        // The argument is the tapped banner. Its id and name are copied before the popup opens,
        // since the popup text and the OK action both read these fields.
        var obj = self as CreatePurchaseItemBanner;
        _product_listString = obj._model._product_list;
        _product_nameString = obj._model._product_name;
        StartCoroutine(_objPopup.openAnimetion("purchasePop", createPurchasePopUp()));
    }

    /// <summary>
    /// 購入完了ポップアップを出す処理
    /// </summary>
    public void actionConfirmationPop()
    {
        StartCoroutine(_objPopup.openAnimetion("confirmationPop", createConfirmationPopUp()));
    }

    /// <summary>
    /// Stores the chosen age, then asks for confirmation through the agecheckPop popup.
    /// </summary>
    public void ageCheckCompletion(bool flg)
    {
        _youth = flg;
        StartCoroutine(_objPopup.openAnimetion("agecheckPop", createAgecheckPopUp()));
    }

    private void ageCheckOK()
    {
        _objPopup.closeAnimetion();
        _confirmationObj.GetComponent<ConfirmationView>().completionClose(_youth);
    }

    /// <summary>
    /// Closes the popup, then reopens the age confirmation view 0.6 seconds later through
    /// againOpenConfirmationPop, which is started by name.
    /// </summary>
    private void ageCheckNO()
    {
        _objPopup.closeAnimetion();
        StartCoroutine("againOpenConfirmationPop");
    }

    private IEnumerator againOpenConfirmationPop()
    {
        yield return new WaitForSeconds(0.6f);
        _confirmationObj.GetComponent<ConfirmationView>().openConfirmationPop();
    }


    //購入ボタンを実行
    private void actionPopupButtonPurchaseUp()
    {
        // The loading started here is ended by OnPurchaseComplete. On Android the app version code
        // is sent as the payload; every other platform sends null.
        _objPopup.closeAnimetion();
        SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();

        var purchaseManager = Torrenia.Fc.CommonObject.Instance.PurchaseManager;

        if (Application.platform == RuntimePlatform.Android)
        {
            string _payload = Defs.APP_VER_CODE;
            purchaseManager.Purchase(_product_listString, _payload);
        }
        else
        {
            purchaseManager.Purchase(_product_listString, null);
        }
    }

    /// <summary>
    /// Stores the payment id as text and runs the check with no delay.
    /// </summary>
    public void getPeymentId(object id)
    {
        this.paymentId = id.ToString();
        StartCoroutine(PaymentCheck());
    }

    /// <summary>
    /// While requestCnt is below 5, this waits waitTime seconds and calls the page's "Payment"
    /// function with the payment id and API domain. At 5 or more it ends loading and shows the
    /// back-to-shop error popup instead.
    /// </summary>
    private IEnumerator PaymentCheck(float waitTime = 0f)
    {
        if (requestCnt >= 5)
        {
            isError = true;
            SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();
            List<Dictionary<string, object>> textDataList = new List<Dictionary<string, object>>();
            textDataList.Add(new Dictionary<string, object>()
            {
                {"text", string.Empty},
                {"alignment", "center"},
                {"fontSize", 35}
            });
            textDataList.Add(new Dictionary<string, object>()
            {
                {"text", "通信エラーが発生しました。"},
                {"alignment", "center"},
                {"fontSize", 35}
            });
            textDataList.Add(new Dictionary<string, object>()
            {
                {"text", "ショップへ戻ります。"},
                {"alignment", "center"},
                {"fontSize", 35}
            });
            actionBackShopPop(textDataList);
            yield break;
        }
        yield return new WaitForSeconds(waitTime);
        Application.ExternalCall("Payment", paymentId, Defs.API_DOMAIN);
    }

    /// <summary>
    /// Shows a back-to-shop popup saying the billing setup failed, then marks the error.
    /// </summary>
    public void ErrorCallBack()
    {
        List<Dictionary<string, object>> textDataList = new List<Dictionary<string, object>>();
        textDataList.Add(new Dictionary<string, object>()
        {
            {"text", string.Empty},
            {"alignment", "center"},
            {"fontSize", 35}
        });
        textDataList.Add(new Dictionary<string, object>()
        {
            {"text", "課金情報の設定に失敗しました"},
            {"alignment", "center"},
            {"fontSize", 35}
        });
        textDataList.Add(new Dictionary<string, object>()
        {
            {"text", "ショップへ戻ります。"},
            {"alignment", "center"},
            {"fontSize", 35}
        });
        actionBackShopPop(textDataList);
        isError = true;
    }

    /// <summary>
    /// 年齢確認ポップアップの生成
    /// </summary>
    /// <returns></returns>
    NodeInfoList createAgecheckPopUp()
    {
        // Builds four centered text rows at font size 27 in the middle-sized node view; the first
        // row has empty text.
        var nodeInfoList = new NodeInfoList();
        var list = new List<NodeInfo>();
        var textDataList = new List<Dictionary<string, object>>()
        {
            new Dictionary<string, object>() { { "text", string.Empty },  { "alignment", "center" }, { "fontSize", 27 } },
            new Dictionary<string, object>() { { "text", "未成年の方へ" }, { "alignment", "center" }, { "fontSize", 27 } },
            new Dictionary<string, object>() { { "text", "ご購入前に保護者の方の\n許可をいただいてからご購入ください。" }, { "alignment", "center" }, { "fontSize", 27 } },
            new Dictionary<string, object>() { { "text", "保護者の方に許可を頂きましたか？" }, { "alignment", "center" }, { "fontSize", 27 } }
        };

        var nodeInfo = new NodeInfo();
        nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE_MIDDLE;
        foreach (var textData in textDataList)
        {
            var createTextModel = new CreateTextModel();
            createTextModel.DeSerialize(textData);
            var nodeData = new NodeInfo.NodeData();
            nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
            nodeData._data = createTextModel;
            nodeInfo._nodeDataList.Add(nodeData);
        }
        list.Add(nodeInfo);
        nodeInfoList._nodeInfoList = list;
        return nodeInfoList;
    }

    /// <summary>
    /// 購入PopUpの生成
    /// </summary>
    /// <returns></returns>
    NodeInfoList createPurchasePopUp()
    {
        // Builds three rows at font size 35: an empty row, the product name followed by "を", and
        // the question. For a product named "Gem" the second row reads "Gemを".
        var nodeInfoList = new NodeInfoList();
        var list = new List<NodeInfo>();
        var textDataList = new List<Dictionary<string, object>>();
        var textList = new List<string>() { string.Empty, _product_nameString + "を", "購入しますか？" };
        foreach (var text in textList)
        {
            var textData = new Dictionary<string, object>()
            {
                {"text", text},
                {"alignment", "center"},
                {"fontSize", 35}
            };
            textDataList.Add(textData);
        }
        var nodeInfo = new NodeInfo();
        nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;
        foreach (var textData in textDataList)
        {
            var createTextModel = new CreateTextModel();
            createTextModel.DeSerialize(textData);
            var nodeData = new NodeInfo.NodeData();
            nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
            nodeData._data = createTextModel;
            nodeInfo._nodeDataList.Add(nodeData);
        }
        list.Add(nodeInfo);
        nodeInfoList._nodeInfoList = list;
        return nodeInfoList;
    }

    /// <summary>
    /// 購入完了ポップアップの生成
    /// </summary>
    /// <returns></returns>
    NodeInfoList createConfirmationPopUp()
    {
        // Same layout as the confirm popup, but the last row says the purchase is done.
        var nodeInfoList = new NodeInfoList();
        var list = new List<NodeInfo>();
        var textList = new List<string>() { string.Empty, _product_nameString + "を", "購入しました" };
        var textDataList = new List<Dictionary<string, object>>();
        foreach (var text in textList)
        {
            var textData = new Dictionary<string, object>()
            {
                {"text", text},
                {"alignment", "center"},
                {"fontSize", 35}
            };
            textDataList.Add(textData);
        }

        var nodeInfo = new NodeInfo();
        nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;
        foreach (var textData in textDataList)
        {
            var createTextModel = new CreateTextModel();
            createTextModel.DeSerialize(textData);
            var nodeData = new NodeInfo.NodeData();
            nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
            nodeData._data = createTextModel;
            nodeInfo._nodeDataList.Add(nodeData);
        }
        list.Add(nodeInfo);
        nodeInfoList._nodeInfoList = list;
        return nodeInfoList;
    }

    /// <summary>
    /// Wraps each caller-supplied row dictionary in a text node inside a single node view.
    /// </summary>
    NodeInfoList createBackShopPopUp(List<Dictionary<string, object>> textDataList)
    {
        var nodeInfoList = new NodeInfoList();
        var list = new List<NodeInfo>();

        var nodeInfo = new NodeInfo();
        nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.VIEW_NODE;
        foreach (var textData in textDataList)
        {
            var createTextModel = new CreateTextModel();
            createTextModel.DeSerialize(textData);
            var nodeData = new NodeInfo.NodeData();
            nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
            nodeData._data = createTextModel;
            nodeInfo._nodeDataList.Add(nodeData);
        }
        list.Add(nodeInfo);
        nodeInfoList._nodeInfoList = list;
        return nodeInfoList;
    }

    /// <summary>
    /// 商品リストのNodeListCreate配列生成
    /// </summary>
    /// <returns></returns>
    NodeInfoList createListPurchaseOpenList()
    {
        // One banner view holds one node per purchase item from the purchase manager. The
        // registered action receives the tapped banner, which actionPurchaseBannerButon casts
        // back.
        var nodeInfoList = new NodeInfoList();
        var list = new List<NodeInfo>();
        nodeInfoList._nodeInfoList = new List<NodeInfo>();
        var nodeInfo = new NodeInfo();
        nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.PURCHASE_ITEM_BANNER_VIEW;

        var purchaseManager = Torrenia.Fc.CommonObject.Instance.PurchaseManager;
        var purchaseItems = purchaseManager.PurchaseItems;

        _description = purchaseManager.Description;

        foreach (var purchaseItem in purchaseItems)
        {
            var nodeData = new NodeInfo.NodeData();
            nodeData._prfabName = DefsClient.NodeDataPrefabPaths.PURCHASE_ITEM_BANNER;
            nodeData._data = purchaseItem;
            nodeInfo._nodeDataList.Add(nodeData);
            Debug.Log("================" + purchaseItem._amount + " / " + purchaseItem._status);
        }

        list.Add(nodeInfo);
        nodeInfoList._actionList.Add(actionPurchaseBannerButon);
        nodeInfoList._nodeInfoList = list;
        return nodeInfoList;
    }
}
