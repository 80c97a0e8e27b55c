/*
 * Builds the exchange shop scene from the exchange list API. openScene initialises the popups and
 * runs createExchangeList once with asset loading. Later refreshes go through
 * reCreateExchangeList, which ExchangeConfirmationPopup calls after an exchange.
 * createExchangeItemList turns the response into models stored in _exchangeItemMaterialModelList
 * and into one node list. It puts in-stock items first and registers the tap and long-press
 * handlers. If the list is empty, a popup offers to return to the shop scene instead of building
 * nodes. The open and close animations slide the emblem and information panels, and closing also
 * clears the cached back-scene entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Torrenia.Fc;
using Torrenia.Fc.ExchangeShop;

using UniRx;

public class ExchangeShop : MonoBehaviourBase
{
    // 交換情報
    [SerializeField]
    private ExchangeInformation _exchangeInformation;
    // スライドアイテム
    [SerializeField]
    private SlideItem _objSlideItem;
    // スライドアイテムのノードリスト
    [SerializeField]
    private CreateNodeList _nodeList;
    // 交換確認ポップアップ
    [SerializeField]
    private ExchangeConfirmationPopup _exchangeConfirmationPopup;
    // 交換アイテムおすすめビュー
    [SerializeField]
    private ExchangeRecommendView _recommendView;
    // 交換所戻る確認
    [SerializeField]
    private Torrenia.Fc.ConfirmPopupView _returnShopPopup;

    // 交換アプラス
    private ExchangeShopAssetBundleManager _exchangeShopAssetBundleManager;
    // 交換所ID
    private int _exchangeShopId = -1;

    // 交換モデルリスト
    private List<ExchangeItemModel> _exchangeItemMaterialModelList = new List<ExchangeItemModel>();
    
    public override IEnumerator openScene()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true, true);

        // ポップアップ初期化
        _exchangeConfirmationPopup.Initialize();
        // Both popups are initialised before the list is built, since an empty list opens
        // _returnShopPopup at the end of createExchangeList.
        _returnShopPopup.Initialize();

        // 交換所リストを作る
        yield return StartCoroutine(createExchangeList(true));
    }

    /**
     * 交換所リストを作る
     */
    private void reCreateExchangeList(UnityAction<Coroutine> callback)
    {
        // Refreshes without reloading asset bundles (isFirst is false) and hands the running
        // coroutine back, so ExchangeConfirmationPopup can wait for it.
        Coroutine coroutine = StartCoroutine(createExchangeList(false));
        callback(coroutine);
    }

    /**
     * 交換所リストを作る
     */
    public IEnumerator createExchangeList(bool isFirst)
    {
        // IDを取得する
        var shopId = Cache.getInstance().get(DefsCache.ExchangeShop.SHOP_ID);
        // With no cached shop id, the ticket shop is used. A cached STICKER id, for example, sends
        // the back button to the ticket shop scene.
        _exchangeShopId = (shopId == null) ? (int)Defs.ExchangeShopId.TICKET : (int)shopId;

        // タグで一時的
        switch ((Defs.ExchangeShopId)_exchangeShopId)
        {
            // チケット
            case Defs.ExchangeShopId.TICKET:
                // The ticket shop keeps the back button's current target.
                break;
            // ステッカー
            case Defs.ExchangeShopId.STICKER:
                SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName(BackSceneButton.SceneNames.ExchangeShopTicket);
                break;
            // イベント交換所
            default:
                // Any id other than ticket or sticker is treated as an event shop.
                SingletonMonoBehaviour<SceneManager>.Instance._ObjBackButton.changeNextSceneName(BackSceneButton.SceneNames.ExchangeShopEvent);
                break;
        }

        Dictionary<string, object> setParam = new Dictionary<string, object>(){
            {"cat", _exchangeShopId},
        };
        // ApiResult
        ApiResult apiResult = default(ApiResult);
        // The shop id is sent as the cat parameter, and apiResult is filled by the callback before
        // the request coroutine completes.
        yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_EXCHANGE_LIST, result => apiResult = result, setParam));

        // 交換ノードを作る
        NodeInfoList nodeInfoList = createExchangeItemList(apiResult);

        // アセットバンドル読み込み
        if (isFirst)
        {
            // 素材の紐付け
            yield return StartCoroutine(CommonObject.Instance._ExchangeShopAssetBundleManager.load(0, JsonObject.GetStringForKey(apiResult._data, "asset_url")));
            // 交換アイテム用リスト
            List<int> itemIdList = new List<int>();
            List<int> cardIdList = new List<int>();
            // 商品一覧からアイテムIDを抽出
            foreach (ExchangeItemModel tmpModel in _exchangeItemMaterialModelList)
            {
                // リストに追加
                itemIdList = tmpModel.getItemIdList(itemIdList);
                // Each model adds its own ids to the list passed in and returns it, so ids from
                // every item accumulate.
                cardIdList = tmpModel.getCardIdList(cardIdList);
            }

            // 交換アイテム用アプラスを事前に読ませる
            yield return StartCoroutine(CommonObject.Instance._ItemAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.Item, itemIdList, true));
            // Item and card assets are loaded for the ids gathered above. This is why
            // createExchangeItemList must run before this block, because it fills the model list
            // read here.
            yield return StartCoroutine(CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.CardThumbnail, cardIdList, true));
        }

        // Material counts are refreshed even when the exchange list is empty, and again on every
        // refresh after an exchange.
        yield return StartCoroutine(_exchangeInformation.setExchangeInformation(apiResult));

        // 交換所が無い場合
        if (nodeInfoList == null)
        {
            // ポップアップの確認ボタン追加
            _returnShopPopup.SetAction(ReturnShop);
            // ポップアップを待つ
            yield return new WaitForSeconds(0.3f);
            // 確認ポップアップを開く
            _returnShopPopup.Open();
            // Returns without touching the existing nodes. The 0.3 second wait comes before the
            // return-to-shop popup opens.
            yield break;
        }

        // ノードを削除
        _nodeList.deleteCreateList();
        // ノードのセットアップ
        _nodeList.create(nodeInfoList);
        // 詳細の初期化
        _recommendView.Initialize();
    }

    public override IEnumerator openAnimation()
    {
        // エンブレムのスライドで入ってくる
        _objSlideItem.animetionInSide();
        // 交換情報の背景のスライドで入ってくる
        _exchangeInformation.animetionInSide();

        // Both slide-ins are started and the coroutine ends after one yield, without waiting for
        // the animations to finish.
        yield return true;
    }



    /**
     * 交換所情報がわずポップアップ
     */
    private void openExchangeInfoPopup(object self)
    {
        // ノード取得
        ExchangeItemNode node = (ExchangeItemNode)self;
        // 交換所情報確認ポップアップセット
        _exchangeConfirmationPopup.set(node._Model, reCreateExchangeList);
        // 交換所情報確認ポップアップ開く
        _exchangeConfirmationPopup.openAnimation();
    }

    /**
     * EX商品情報表示
     */
    private void OpenRecommendImage(object self)
    {
        // ノード取得
        ExchangeItemNode node = (ExchangeItemNode)self;
        // URL取得
        string assetUrl = node._Model._recommendUrl;
        // コルーチン叩く
        StartCoroutine(OpenRecommendImageInternal(assetUrl));
    }

    /// <summary>
    /// EX商品情報表示コルーチン
    /// </summary>
    /// <param name="assetUrl"></param>
    /// <returns></returns>
	private IEnumerator OpenRecommendImageInternal(string assetUrl)
    {
        // ToYieldInstruction lets this coroutine wait until the observable from the recommend view
        // completes.
        yield return _recommendView.Open(assetUrl).ToYieldInstruction();
    }

    public override IEnumerator closeScene(SceneManager.Scenes nextScene)
    {
        // 戻り先の情報があれば削除
        if (Cache.getInstance().get(DefsCache.BackScene.BACK_SCENE) != null)
        {
            // 削除する
            Cache.getInstance().remove(DefsCache.BackScene.BACK_SCENE);
        }

        // エンブレムをスライドで戻る
        _objSlideItem.animetionOutSide();
        // 交換情報の背景のスライドで戻る
        _exchangeInformation.animetionOutSide();

        yield return true;
    }

    /**
     * 交換一覧を作る
     */
    public NodeInfoList createExchangeItemList(ApiResult result)
    {
        // 交換モデルリストを初期化
        _exchangeItemMaterialModelList.Clear();

        // クリックアクションリスト
        List<string> clickActionList = new List<string>() {
            // 交換所情報がわずポップアップ
            "openExchangeInfoPopup"
        };

        // 説明表示アクションリスト
        List<string> ExplanationClickActionList = new List<string>() {
            // 解説表示ポップアップ
            "openExplanationPopup"
        };

        List<string> longPressActionList = new List<string>() {
            // EX商品情報表示
            "OpenRecommendImage"
        };

        // 交換所リスト
        List<Dictionary<string, object>> exchangeJsonDic = JsonObject.GetListJsonDicForKey(result._data, "exchange_list");
        // An empty exchange_list returns null after the model list has been cleared.
        // createExchangeList treats null as a shop with nothing to show.
        if (exchangeJsonDic.Count <= 0) {
            // 交換品がなければnullを返す
            return null;
        }

        // 交換品を作る
        foreach (Dictionary<string, object> tmpDic in exchangeJsonDic)
        {
            // モデルを作る
            ExchangeItemModel model = new ExchangeItemModel();
            // 押した時のアクション
            tmpDic.Add("click_action", clickActionList);
            tmpDic.Add("explanation_click_action", ExplanationClickActionList);
            // Action name lists are added to each raw entry so DeSerialize reads them along with
            // the rest of the item data.
            tmpDic.Add("long_press_action", longPressActionList);
            // デシリアライズ「listをプロパティに設定
            model.DeSerialize(tmpDic);
            _exchangeItemMaterialModelList.Add(model);
        }

        List<ExchangeItemModel> tmpList = new List<ExchangeItemModel>();
        // RemoveAll followed by AddRange moves items whose getExistStock is false to the end and
        // keeps the order inside each group. For example, A(in), B(out), C(in) becomes A, C, B.
        _exchangeItemMaterialModelList.RemoveAll(
            delegate (ExchangeItemModel tmpModel)
            {
                // 素材の所持数が初期数未満であれば除外
                if (tmpModel.getExistStock())
                {
                    return false;
                }
                // 削除リストに移行
                tmpList.Add(tmpModel);
                return true;
            });

        // 除外された交換素材を挿入
        _exchangeItemMaterialModelList.AddRange(tmpList);

        // 交換のノードを作る
        NodeInfo node = new NodeInfo();
        // All items share this one NodeInfo, so the node list holds a single section.
        node._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.EXCHANGE_ITEM_VIEW;

        // 交換品を作る
        foreach (ExchangeItemModel tmpModel in _exchangeItemMaterialModelList)
        {
            // 情報を作成する
            NodeInfo.NodeData nodeData = new NodeInfo.NodeData();
            nodeData._prfabName = DefsClient.NodeDataPrefabPaths.EXCHANGE_ITEM_NODE;
            nodeData._data = tmpModel;

            // ノードを追加する
            node._nodeDataList.Add(nodeData);
        }

        // ノードリストを作成する
        NodeInfoList nodeInfoList = new NodeInfoList();
        nodeInfoList._nodeInfoList.Add(node);
        // ノードアクション達を追加する
        nodeInfoList._actionList.Add(openExchangeInfoPopup);
        // The handlers are added in this order, and only these two methods are registered as node
        // actions.
        nodeInfoList._actionList.Add(OpenRecommendImage);

        return nodeInfoList;
    }

    /// <summary>
    /// シーンを戻る
    /// </summary>
    private void ReturnShop()
    {
        // 交換所を戻る
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Shop);
    }
}
