using System;
using System.Collections.Generic;
using System.IO;
using Modules.InAppPurchasing;
using Torrenia.Fc.InAppPurchasing;
using UniRx;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[Collection("EngineLoop")]
public class PurchaseTests : IDisposable
{
	readonly GameServer server;
	readonly FcPurchaseManager manager;

	public PurchaseTests()
	{
		EngineLoop.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "purchase-tests-" + Guid.NewGuid().ToString("N"));
		server = new GameServer(DataDir(), null);
		Defs.SERVER = server.Start().TrimEnd('/');
		new GameObject("ApiManager").AddComponent<ApiManager>();
		manager = new GameObject("FcPurchaseManager").AddComponent<FcPurchaseManager>();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		server.Dispose();
	}

	static string DataDir()
	{
		for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
		{
			string data = Path.Combine(dir.FullName, "stubs", "GameServer", "data");
			if (Directory.Exists(data))
			{
				return data;
			}
		}
		throw new DirectoryNotFoundException("stubs/GameServer/data");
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
