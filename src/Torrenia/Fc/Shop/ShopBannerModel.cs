/*
 * Holds shop banner data. Initialize must create Info before FetchShopBannerInfo runs, because the
 * fetch writes into it. The fetch sends the shop banner request and maps each raw entry to a
 * BannerList holding its URL and a category parsed from text.
 */
using System;
using System.Linq;
using UniRx;

namespace Torrenia.Fc.Shop
{
	public class ShopBannerModel
	{
		public enum ShopCategory
		{
			None,
			Item,
			Ticket,
		}

		public class BannerListResponse
		{
			public string banner_url { get; private set; }
			public string category { get; private set; }
		}

		public class BannerList
		{
			public BannerList(BannerListResponse response)
			{
				this.BannerUrl = response.banner_url;

				// Only the exact strings "item" and "ticket" map to a category; null, empty or any
				// other text gives None.
				switch (response.category)
				{
				case null:
				case "":
					this.Category = ShopCategory.None;
					break;
				case "item":
					this.Category = ShopCategory.Item;
					break;
				case "ticket":
					this.Category = ShopCategory.Ticket;
					break;
				default:
					this.Category = ShopCategory.None;
					break;
				}
			}

			public string BannerUrl { get; set; }
			public ShopCategory Category { get; set; }
		}

		public class BannerInfoResponse
		{
			public BannerListResponse[] banner_list { get; private set; }
		}

		public class BannerInfo
		{
			public BannerList[] BannerList { get; set; }
		}

		public BannerInfo Info { get; private set; }

		public void Initialize()
		{
			this.Info = new BannerInfo();
		}

		public IObservable<Unit> FetchShopBannerInfo()
		{
			ApiResult apiResult = null;
			// requestApi's callback stores the result in apiResult, which the first Do step reads
			// once the request coroutine completes.
			var api = SingletonMonoBehaviour<ApiManager>.Instance.requestApi(Api.Url.GET_SHOP_BANNER, result => { apiResult = result; });

			return Observable.FromCoroutine(() => api)
				.Do(_ =>
				{
					// Reads the "data" field of the result as a BannerInfoResponse.
					var response = apiResult.getResult<BannerInfoResponse>("data");

					// A null response, or a response without banner_list, leaves BannerList unset.
					if (response != null && response.banner_list != null)
						this.Info.BannerList = response.banner_list.Select(x => new BannerList(x)).ToArray();
				})
				.Do(_ => { api = null; })
				.AsUnitObservable();
		}
	}
}
