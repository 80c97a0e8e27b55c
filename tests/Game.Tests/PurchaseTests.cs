using System;
using System.Collections.Generic;
using System.IO;
using Modules.InAppPurchasing;
using Torrenia.Fc;
using Torrenia.Fc.InAppPurchasing;
using UniRx;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests : PlayerTests
{
	readonly FcPurchaseManager manager;

	public PurchaseTests()
	{
		manager = CommonObject.Instance.PurchaseManager;
	}

	[Fact]
	public void PurchaseOfAListedProductEndsDeclinedAndUnpaid()
	{
		var results = new List<PurchaseResult>();
		manager.OnPurchaseCompleteAsObservable().Subscribe(results.Add);
		bool updated = false;
		manager.UpdateProducts().Subscribe(_ => updated = true);
		Assert.True(EngineLoop.RunUntil(() => updated, 300));

		manager.Purchase(manager.PurchaseItems[0]._product_list, null);
		EngineLoop.Run(30);

		Assert.Equal(PurchaseFailureReason.PaymentDeclined, Assert.Single(results).Reason);
		Assert.Empty(manager.PendingProducts);
		Assert.Equal(FcPurchaseManager.BuyFailureReason.None, manager.Restore());
	}
}
