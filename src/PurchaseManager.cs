/*
 * Runs the in-app purchase flow through a PurchaseListener. Product IDs from a server result are
 * stored, the listener is initialized, and a coroutine reports a failure if neither init callback
 * arrives in time. After a successful init it fetches product details, then the purchased list,
 * and consumes each purchased product. A successful purchase passes its data to
 * ShopBuyItemManager, and a failed one disposes the listener and restarts the Purchase component's
 * open-list request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class PurchaseManager : SingletonMonoBehaviour<PurchaseManager>
{
	private PurchaseListener purchaseListener;
    [SerializeField]
    private Purchase purchase;
	/// <summary>
	/// Filled with the product IDs, and read in OnSuccessInit, so it must be set before the
	/// listener is initialized.
	/// </summary>
	private string[] android_ProductKey;
	private string[] iOS_ProductKey;

	/// <summary>
	/// Shared by CheckInit and the init callbacks; the first to set it ends the timeout wait.
	/// </summary>
	bool _initCheckFlg;

	//ゲーム別ライセンスキー
	private string GooglePlayLisenceKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    /// <summary>
    /// 課金IDセット
    /// </summary>
    /// <param name="result"></param>
    public void SetProductKey(ApiResult result)
    {
        SetAndroidProductKey(result);
    }

	// AndroidとiOS用の課金ID取得依頼メソッドを分ける
	private void SetAndroidProductKey(ApiResult product)
	{
        Debug.Log("セットプロダクトIDです");
		int count = 0;
		// Only the dictionary keys are kept as product IDs and the values are ignored, so the
		// array follows the dictionary's key order.
		Dictionary<string, object> info = (Dictionary<string, object>)product._data[DefsJsonKey.PurchaseOpenList.PURCHASE_PRODUCT_LIST];
		android_ProductKey = new string[info.Count];
		foreach (string key in info.Keys)
		{
			android_ProductKey[count] = key;
			count++;
		}

		// Reset before the coroutine starts, because a flag left true from an earlier run would
		// end the new wait at once.
		_initCheckFlg = false;
		StartCoroutine("CheckInit");

		purchaseListener = new PurchaseListener ();
		purchaseListener.Init (GooglePlayLisenceKey, OnSuccessInit, OnFailedInit);
	}

	private void SetIOSProductKey(ApiResult product){
		int count = 0;
		Dictionary<string, object> info = (Dictionary<string, object>)product._data[DefsJsonKey.PurchaseOpenList.PURCHASE_PRODUCT_LIST];
		iOS_ProductKey = new string[info.Count];
		foreach (string key in info.Keys)
		{
			iOS_ProductKey[count] = key;
			count++;
		}
		
		_initCheckFlg = false;
		StartCoroutine("CheckInit");
		
		purchaseListener = new PurchaseListener ();
		purchaseListener.Init (GooglePlayLisenceKey, OnSuccessInit, OnFailedInit);

	}

	/// <summary>
	/// Polls every 0.2 seconds; with a 10 second timeout that is about 50 checks before
	/// OnFailedInit is called with "CheckInit error".
	/// </summary>
	IEnumerator CheckInit()
	{
		float requestTime = Time.time;
		float timeOutSec = Defs.WWW_TIMEOUT_SEC;

		while( _initCheckFlg == false){
			if( (Time.time - requestTime) < timeOutSec ){
				yield return new WaitForSeconds(0.2f);
			}else{
				// 時間制限終了
				_initCheckFlg = true;
				OnFailedInit("CheckInit error");
				yield break;
			}
		}
	}

	void Start()
	{
	}

    private void OnSuccessInit()
    {
        Debug.Log("課金が可能です");
		// Stops CheckInit at its next poll, so no timeout failure follows a successful init.
		_initCheckFlg = true;
        purchaseListener.GetProduct(android_ProductKey, OnSuccessGetProduct, OnFailedGetProduct);
	}

	private void OnFailedInit(string error)
    {
		Debug.Log(error);
		Debug.Log ("通信エラーです!!");
		_initCheckFlg = true;
	}

	private void OnSuccessGetProduct(List<ProductInfo> info)
	{
        Debug.Log("一覧の取得実行しました");
		Lg.d("購入可能アイテム : " + info.Count);
		foreach (ProductInfo product in info)
		{
			Lg.d ("id:" + product.productID + " title:" + product.title + " price:" + product.price);
            Debug.Log("id:" + product.productID + " title:" + product.title + " price:" + product.price);
		}
        // The purchased-list request is chained here, so it runs only after product details have
        // loaded.
        purchaseListener.GetPurchasedProductList(OnSuccessGetPurchasedList, OnFailedGetPurchasedList);
    }

	private void OnFailedGetProduct(string err)
    {
		Debug.Log("一覧取得失敗しました");
	}

	private void OnSuccessGetPurchasedList(List<PurchaseInfo> info)
	{
		Lg.d ("購入済みアイテム:OnSuccessGetPurchasedList");
		foreach (PurchaseInfo product in info)
		{
			Lg.d ("id:" + product.productID);
		}
		// Items still owned are consumed right away, and their data is not passed to
		// ShopBuyItemManager on this path.
		ConsumeAllPurchasedProducts(info);
	}

	private void OnFailedGetPurchasedList(string err)
	{
		Lg.d ("購入済みアイテムの取得失敗");
        Debug.Log("購入済みアイテム取得を失敗");
    }
	
	private void InitPurchaseButtons(List<ProductInfo> info)
	{
	}

	private void InitConsumeButtons(List<PurchaseInfo> info)
	{
	}

	public void OnPressedPurchaseButton(string productID)
	{
        Debug.Log("課金実行ボタン ProductIDは右に : " + productID);
		purchaseListener.PurchaseProduct(productID, OnSuccessPurchase, OnFailedPurchase);
	}

	private void OnSuccessPurchase(PurchaseInfo purchase)
	{
		Lg.d("購入成功" + purchase.productID);
        Debug.Log("購入成功です" + purchase.productID);
        // ShopBuyItemManager prefixes the purchase data with the UTC hour and minute, encrypts it,
        // and posts it to the payment API.
        SingletonMonoBehaviour<ShopBuyItemManager>.Instance.CallSetRegistrationPurchase(purchase);
	}

	private void OnFailedPurchase(string error)
	{
        Debug.Log("購入失敗しました");
        // The listener is disposed first, and the restart runs on this object as a coroutine.
        purchaseListener.Dispose();
        Debug.Log("再度購入可能処理を始めます");
        StartCoroutine(purchase.getPurchaseOpenListApi());
    }

	public void ConsumePurchasedProduct(PurchaseInfo purchase)
	{
        Debug.Log("消費処理入りました1です");
		purchaseListener.ConsumeProduct(purchase.productID,
			(PurchaseInfo arg) =>{Lg.d ("消費成功!!! " + arg.productID); Debug.Log("消費成功です"); },
			(string error) =>{ Lg.d ("error" + error); Debug.Log("消費失敗しました"); }
		);
	}

	public void ConsumeAllPurchasedProducts(List<PurchaseInfo> info)
	{
        Debug.Log("消費処理入りました2");
        foreach (PurchaseInfo product in info)
		{
			purchaseListener.ConsumeProduct(product.productID,
				(PurchaseInfo arg) =>{ Lg.d ("消費アイテムの消費成功 " + arg.productID); Debug.Log("消費アイテムの消費成功しました " + arg.productID); },
				(string error) =>{ Lg.d ("error" + error); Debug.Log("消費アイテムの消費失敗しました "); }
			);
		}
	}

	private void OnPressedConsumeButton(string productID)
	{
        Lg.d("消費アイテムの消費処理開始");
        Debug.Log("消費アイテムの消費処理開始");
		purchaseListener.ConsumeProduct(productID,
			(PurchaseInfo arg) =>{ Lg.d ("消費アイテムの消費成功 " + arg.productID); Debug.Log("消費アイテムの消費成功しました " + arg.productID); },
			(string error) =>{ Lg.d ("error" + error); Debug.Log("消費アイテムの消費失敗しました "); }
		);
	}

	public void PurchaseListenerDispose()
	{
        // The listener exists only after product keys have been set, so a call made before that is
        // skipped.
        if (purchaseListener != null)
        {
            purchaseListener.Dispose();
        }
	}

    public void deleatProductID(string id)
    {
        Debug.Log("ボタンが押されましたので、消費します");
        // Calls ConsumeTest directly, with no success or failure callbacks.
        purchaseListener.ConsumeTest(id);
    }

}
