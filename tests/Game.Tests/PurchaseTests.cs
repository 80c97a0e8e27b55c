using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Modules.InAppPurchasing;
using Torrenia.Fc;
using Torrenia.Fc.InAppPurchasing;
using UniRx;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// A purchase: through CommonObject's FcPurchaseManager and the store stand-in, which declines; and the purchase screen
// (scene Purchase, from the shop) with its age check, its products and the decline it handles.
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

	[Fact]
	public void ScreenAsksTheAgeOnceListsTheProductsAndAPurchaseDeclinedPaysNothing()
	{
		BootToHomeAsTheServerUser();
		// the screen's opening waits for the age to be answered: a few frames show its question
		foreach (string line in new[] { "call MainMenuHeader.changeSceneShop", "tap prefab(Clone)/button#1", "call ConfirmationView.minorButton" })
		{
			Program.Command(line, Console.Out);
			Program.Settle(300);
		}
		Assert.True(Shows("保護者の方に許可を頂きましたか？"));
		Program.Command("tap はい", Console.Out);
		Program.Settle();
		Assert.Equal(1, PlayerPrefs.GetInt(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AGE_VERIFICATION.ToString()));

		CreatePurchaseItemBanner[] banners = UnityEngine.Object.FindObjectsOfType<CreatePurchaseItemBanner>();
		Assert.Equal(new[] { "coin_100", "coin_500" }, banners.Select(b => b._model._product_list).OrderBy(id => id));
		banners.First(b => b._model._product_list == "coin_500").GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
		Program.Settle();
		Assert.True(Shows("コイン500個を"));
		Program.Command("tap OK", Console.Out);
		Program.Settle();

		Assert.False(Shows("購入しました"));
		Assert.False(Loading.Instance._getApiLoading.IsLoading());
		Assert.Equal(SceneManager.Scenes.Purchase, SceneManager.Instance._currentScene);
		Assert.Equal(150, SceneManager.Instance._PaidItemsPoint);
	}
}
