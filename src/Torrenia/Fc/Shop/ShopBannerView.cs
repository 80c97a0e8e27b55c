/*
 * A single banner tile. Initialize stores the sprite and category and subscribes to clicks, and
 * each click pushes a scene chosen by the category.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Shop
{
	public class ShopBannerView : MonoBehaviour
	{
        [SerializeField] private ButtonExtension button;
		[SerializeField] private Image image;

		private ShopBannerModel.ShopCategory category;

		public IObservable<Unit> Initialize(Sprite sprite, ShopBannerModel.ShopCategory category)
		{
			this.category = category;

			// Each Initialize call adds another click subscription, and AddTo disposes it together
			// with this object.
			button.Button.OnClickAsObservable()
				        .Subscribe(_ => NextScene())
				        .AddTo(this);

			this.image.sprite = sprite;

			return Observable.ReturnUnit();
		}

		private void NextScene()
		{
			// None and Item both open Purchase, but Item first sets the beginner flag in Cache.
			// Ticket stores 2 as the shop id and then opens ExchangeShop.
			switch (this.category)
			{
			case ShopBannerModel.ShopCategory.None:
				SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Purchase);
				break;
			case ShopBannerModel.ShopCategory.Item:
				Cache.getInstance().set(DefsCache.Purchase.IS_BEGINNER, true);
				SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Purchase);
				break;
			case ShopBannerModel.ShopCategory.Ticket:
				Cache.getInstance().set(DefsCache.ExchangeShop.SHOP_ID, 2);
				SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.ExchangeShop);
				break;
			}
		}
	}
}
