using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

#if PROCESS_NATIVE_IOS
using QuickReceiptDB;
#endif

public class ShopBuyItemManager : SingletonMonoBehaviour<ShopBuyItemManager> {

    [SerializeField]
    Purchase _purchase;

	private List<PurchaseInfo> tmpPurchaseInfo = new List<PurchaseInfo>();

	// パーチェスチャージにリクエストを投げる
	public void CallSetRegistrationPurchase( PurchaseInfo purchase ){
        Debug.Log("レシートデータ送信開始");
		//送信文
		string sendString = string.Empty;

#if PROCESS_NATIVE_IOS
		sendString = "{\"receipt\":\"" + purchase.purchaseToken + "\"}";
#endif
		
#if UNITY_ANDROID
		// JSON化
		sendString = "{" +
			"\"PurchaseInfo\":{" +
			 "\"developerPayload\":\"" + purchase.developerPayload + "\"," +
			 "\"orderID\":\"" + purchase.orderID + "\"," +
			 "\"packageName\":\"" + purchase.packageName + "\"," +
			 "\"productID\":\"" + purchase.productID + "\"," +
			 "\"purchaseState\":\"" + purchase.purchaseState + "\"," +
			 "\"purchaseTime\":\"" + purchase.purchaseTime + "\"," +
			 "\"purchaseToken\":\"" + purchase.purchaseToken + "\"}}";
#endif
		
		//暗号キー生成
		DateTime nowTime = DateTime.UtcNow;

		string hour = nowTime.ToString("HHmm");
		sendString  = hour + sendString;
        Debug.Log("暗号化生成開始");
		// 暗号化
		string setString = CryptAES.getEncryptStringKey(sendString, Defs.STORE_KEY);
		
		// KEY
		string purchase_key = string.Empty;
#if UNITY_ANDROID
		purchase_key = "purchase";
#elif UNITY_IOS
		purchase_key = "receipt";
#endif
		

        Dictionary<string, object> param = new Dictionary<string, object>()
		{
			{purchase_key, setString}
		};
        #if UNITY_ANDROID
		StartCoroutine( purchaseCompletion(param, purchase) );

        #endif
#if UNITY_IPHONE
		StartCoroutine(purchaseCompletion(param)); 
#endif
	}

	private IEnumerator purchaseCompletion(Dictionary<string, object> param){
        Debug.Log("iPhone版ペイメントチャージ実行");
		ApiResult callback = null;

		yield return StartCoroutine( SingletonMonoBehaviour<ApiManager>.Instance.requestPostApi(Api.Url.SHOP_PAYMENT_CHARGE,
		                                                                                        (ApiResult reslut) => { callback = reslut; }, param ));
		
		if(callback._isSuccess)
		{
            // デイリーボーナスフォーム時に次を受け取れる時間を再度取得するように。
            yield return StartCoroutine(SingletonMonoBehaviour<SceneManager>.Instance.userInformationApi());

            _purchase.reloadItem();

            // シーンを再度読み込む
            SingletonMonoBehaviour<SceneManager>.Instance.reloadScene();
			
		}
	}

	private IEnumerator purchaseCompletion(Dictionary<string, object> param, PurchaseInfo purchase)
	{
        // 課金が成功したため、消費処理を実行します
        Debug.Log("購入と同時に消費処理実行します");
        SingletonMonoBehaviour<PurchaseManager>.Instance.ConsumePurchasedProduct(purchase);
     
        Debug.Log("Android版ペイメントチャージ実行");
		ApiResult callback = null;

		yield return StartCoroutine( SingletonMonoBehaviour<ApiManager>.Instance.requestPostApi(Api.Url.SHOP_PAYMENT_CHARGE,
		                                                                                        (ApiResult reslut) => { callback = reslut; }, param ));
        Debug.Log("課金のコールバックは右のような状態です " + callback._isSuccess);
		if(callback._isSuccess)
		{
            
			Debug.Log("購入成功コールバック正常");
			// 課金成功時の処理

			// デイリーボーナスフォーム時に次を受け取れる時間を再度取得するように。
			yield return StartCoroutine(SingletonMonoBehaviour<SceneManager>.Instance.userInformationApi());

            // ボケコインリストを更新する
            _purchase.reloadItem();

            Debug.Log("無事に購入完了処理を行いました");

            // シーンを再度読み込む
            SingletonMonoBehaviour<SceneManager>.Instance.reloadScene();
			
		}else{
            Debug.Log("課金処理がうまく行かなかったようです");
            
		}
    }
	// 課金時に取得したレシートデータを再送信
	public void RetryConnect(List<PurchaseInfo> info){
		if( info == null || info.Count == 0 ) return;
		tmpPurchaseInfo = info;

        CallSetRegistrationPurchase(info[0]);	// Receipt消化のためのリクエスト呼び出し

	}

	public void ErrorPanelCtr(){
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene( SceneManager.Scenes.Title );
    }
}
