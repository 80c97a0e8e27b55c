/*
 * In-app purchasing through Unity IAP. UpdateProducts initializes the store with the products on sale, Purchase
 * starts a purchase, and results arrive on the observables. A paid purchase stays pending until the game has handed
 * it to its server (SendPurchase); one the store delivers without a purchase in progress (charged but never
 * finished) stays in PendingProducts until Restore hands it over.
 */
namespace Modules.InAppPurchasing
{
	using System;
	using System.Collections.Generic;
	using UniRx;
	using UnityEngine;
	using UnityEngine.Purchasing;

	public class PurchaseResult
	{
		public Product Product { get; private set; }
		// null when the purchase went through.
		public PurchaseFailureReason? Reason { get; private set; }

		public PurchaseResult(Product product, PurchaseFailureReason? reason)
		{
			Product = product;
			Reason = reason;
		}
	}

	public abstract class PurchaseManager : MonoBehaviour, IStoreListener
	{
		public enum BuyFailureReason
		{
			None,
			UseRestoreTransactions,
		}

		IStoreController storeController;
		IObserver<Unit> storeInitializeObserver;
		string purchasingProductId;
		readonly List<Product> pendingProducts = new List<Product>();
		readonly Subject<Unit> onProductsUpdate = new Subject<Unit>();
		readonly Subject<PurchaseResult> onPurchaseComplete = new Subject<PurchaseResult>();
		readonly Subject<Product> onPurchaseRestore = new Subject<Product>();

		public IEnumerable<Product> PendingProducts
		{
			get { return pendingProducts; }
		}

		/// <summary>The ids of the products on sale.</summary>
		protected abstract IObservable<string[]> FetchProductIds();

		/// <summary>Hands a paid product to the game's server; emits once the server has granted it.</summary>
		protected abstract IObservable<Unit> SendPurchase(Product product);

		public IObservable<Unit> OnProductsUpdateAsObservable()
		{
			return onProductsUpdate;
		}

		public IObservable<PurchaseResult> OnPurchaseCompleteAsObservable()
		{
			return onPurchaseComplete;
		}

		public IObservable<Product> OnPurchaseRestoreAsObservable()
		{
			return onPurchaseRestore;
		}

		/// <summary>
		/// The store is initialized once; later updates only fetch the products on sale again.
		/// </summary>
		public IObservable<Unit> UpdateProducts()
		{
			return FetchProductIds()
				.SelectMany(ids => storeController != null ? Observable.ReturnUnit() : InitializeStore(ids))
				.Do(_ => onProductsUpdate.OnNext(Unit.Default));
		}

		IObservable<Unit> InitializeStore(string[] productIds)
		{
			return Observable.Create<Unit>(observer =>
			{
				storeInitializeObserver = observer;
				var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
				foreach (var productId in productIds)
				{
					builder.AddProduct(productId, ProductType.Consumable);
				}
				UnityPurchasing.Initialize(this, builder);
				return Disposable.Empty;
			});
		}

		public void Purchase(string productId, string payload)
		{
			purchasingProductId = productId;
			storeController.InitiatePurchase(storeController.products.WithID(productId), payload);
		}

		public BuyFailureReason Restore()
		{
			if (pendingProducts.Count == 0)
			{
				return BuyFailureReason.None;
			}
			foreach (var product in pendingProducts.ToArray())
			{
				HandOver(product, onPurchaseRestore.OnNext);
			}
			return BuyFailureReason.UseRestoreTransactions;
		}

		void HandOver(Product product, Action<Product> done)
		{
			SendPurchase(product).Subscribe(_ =>
			{
				storeController.ConfirmPendingPurchase(product);
				pendingProducts.Remove(product);
				done(product);
			});
		}

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			storeController = controller;
			storeInitializeObserver.OnNext(Unit.Default);
			storeInitializeObserver.OnCompleted();
		}

		public void OnInitializeFailed(InitializationFailureReason error)
		{
			storeInitializeObserver.OnError(new InvalidOperationException("Purchasing unavailable: " + error));
		}

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
			var product = e.purchasedProduct;
			pendingProducts.Add(product);
			if (product.definition.id == purchasingProductId)
			{
				purchasingProductId = null;
				HandOver(product, x => onPurchaseComplete.OnNext(new PurchaseResult(x, null)));
			}
			return PurchaseProcessingResult.Pending;
		}

		public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
		{
			purchasingProductId = null;
			onPurchaseComplete.OnNext(new PurchaseResult(product, reason));
		}
	}
}
