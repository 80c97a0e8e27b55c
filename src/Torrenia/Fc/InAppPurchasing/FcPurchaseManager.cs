/*
 * The game's purchase manager: the products on sale and the shop's description come from the server's purchase
 * list; a paid product's receipt is sent to the server's payment charge, encrypted with the store key as
 * ShopBuyItemManager sends it.
 */
namespace Torrenia.Fc.InAppPurchasing
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using global::Modules.InAppPurchasing;
	using UniRx;
	using UnityEngine.Purchasing;

	public class FcPurchaseManager : PurchaseManager
	{
		public CreatePurchaseItemBannerModel[] PurchaseItems { get; private set; } = new CreatePurchaseItemBannerModel[0];
		public string Description { get; private set; }

		protected override IObservable<string[]> FetchProductIds()
		{
			ApiResult result = null;
			return Observable.FromCoroutine(() => SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_PURCHASE_OPEN_LIST, x => result = x))
				.Where(_ => result != null && result._isSuccess)
				.Select(_ =>
				{
					var model = new PurchaseOpenListModel();
					model.DeSerialize(result._data);
					PurchaseItems = model._purchaseOpenList.Values.Select(x =>
					{
						var item = new CreatePurchaseItemBannerModel();
						item.DeSerialize((Dictionary<string, object>)x);
						return item;
					}).ToArray();
					Description = model._description;
					return model._purchaseOpenList.Keys.ToArray();
				});
		}

		protected override IObservable<Unit> SendPurchase(Product product)
		{
			ApiResult result = null;
			var param = new Dictionary<string, object>()
			{
				{ "receipt", CryptAES.getEncryptStringKey(DateTime.UtcNow.ToString("HHmm") + product.receipt, Defs.STORE_KEY) }
			};
			return Observable.FromCoroutine(() => SingletonMonoBehaviour<ApiManager>.Instance.requestPostApi(Api.Url.SHOP_PAYMENT_CHARGE, x => result = x, param))
				.Where(_ => result != null && result._isSuccess);
		}
	}
}
