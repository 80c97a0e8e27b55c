/*
 * Holds success and failure callbacks for five store operations: init, product fetch, purchase,
 * purchased-list fetch and consume. Each public method stores the pair it is given, and the
 * private wrappers invoke the stored delegate, so a wrapper called before its public method would
 * hit a null delegate. Only GetPurchasedProductList answers at once, from purchasedPruductList.
 * ProductInfo and PurchaseInfo are plain string records passed to those callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

public class PurchaseListener
{
	private OnSuccessInit _successInit;
	private OnFailedInit _failedInit;

	private OnSuccessGetProduct _successGetProduct;
	private OnFailedGetProduct _failedGetProduct;

	private OnSuccessPurchase _successPurchase;
	private OnFailedPurchase _failedPurchase;

	private OnSuccessGetPurchasedList _successGetPurchasedList;
	private OnFailedGetPurchasedList _failedGetPurchasedList;
	private List<PurchaseInfo> purchasedPruductList;

	private OnSuccessConsume _successConsume;
	private OnFailedConsume _failedConsume;



	public delegate void OnSuccessInit();
	public delegate void OnFailedInit(string error);

	public delegate void OnSuccessGetProduct(List<ProductInfo> info);
	public delegate void OnFailedGetProduct(string error);

	public delegate void OnSuccessPurchase(PurchaseInfo purchase);
	public delegate void OnFailedPurchase(string error);

	public delegate void OnSuccessGetPurchasedList(List<PurchaseInfo> purchasedList);
	public delegate void OnFailedGetPurchasedList(string error);

	public delegate void OnSuccessConsume(PurchaseInfo purchase);
	public delegate void OnFailedConsume(string error);



	

	public PurchaseListener()
	{
		
	}

	public void Dispose()
	{

	}



	/// <summary>
	/// Only the two callbacks are kept; the license key is not stored.
	/// </summary>
	public void Init(string googlePlayLicenseKey, OnSuccessInit onSuccess, OnFailedInit onFail)
	{
		_successInit = onSuccess;
		_failedInit = onFail;

	}

	private void successInit()
	{
		_successInit();
	}
	
	private void failedInit(string error)
	{
		_failedInit(error);
	}


	public void GetProduct(string[] productID, OnSuccessGetProduct onSuccess, OnFailedGetProduct onFail)
	{
		_successGetProduct = onSuccess;
		_failedGetProduct = onFail;
	}

	private void failedGetProduct(string error)
	{
		_failedGetProduct(error);
	}


	public void PurchaseProduct(string productID, OnSuccessPurchase onSucess, OnFailedPurchase onFail)
	{
		_successPurchase = onSucess;
		_failedPurchase = onFail;
	}

	public void GetPurchasedProductList(OnSuccessGetPurchasedList onSuccess, OnFailedGetPurchasedList onFail)
	{
		_successGetPurchasedList = onSuccess;
		_failedGetPurchasedList = onFail;

		// A non-null list goes to the success callback; a null list calls the failure callback
		// with a fixed message.
		if(purchasedPruductList != null)
		{
			successGetPurchasedProductList(purchasedPruductList);
		}else{
			_failedGetPurchasedList("購入済み商品の取得に失敗しました");
		}

	}

	private void successGetPurchasedProductList(List<PurchaseInfo> info)
	{
		_successGetPurchasedList(info);
	}

	private void failedGetPurchasedProductList(string error)
	{
		_failedGetPurchasedList(error);
	}

	public void ConsumeProduct(string productID, OnSuccessConsume onSuccess, OnFailedConsume onFail)
	{
		_successConsume = onSuccess;
		_failedConsume = onFail;
	}
	public void ConsumeTest(string productID){
	}




	private void failedConsume(string error)
	{
		_failedConsume(error);
	}
}


public class ProductInfo{

	public string productID;
	public string title;
	public string price;
	public string description;

}

/// <summary>
/// Each purchase field is kept as text, including state and time.
/// </summary>
public class PurchaseInfo
{
	public string productID;
	public string orderID;
	public string packageName;
	public string purchaseState;
	public string purchaseTime;
	public string purchaseToken;
	public string developerPayload;
	public string transaction;
}
