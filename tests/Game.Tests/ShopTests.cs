using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The shop (scene Purchase) for a signed-in player, against the server stand-in's purchase list.
public class ShopTests : PlayerTests
{
	public ShopTests()
	{
		BootToHomeAsTheServerUser();
	}

	[Fact]
	public void ShopListsTheProductsOnSaleAndATapAsksToBuyThatOne()
	{
		// the age was confirmed on an earlier visit
		PlayerPrefs.SetInt(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AGE_VERIFICATION.ToString(), 1);

		SceneManager.Instance.pushScene(SceneManager.Scenes.Purchase);
		Program.Settle();

		Assert.Equal(SceneManager.Scenes.Purchase, SceneManager.Instance._currentScene);
		CreatePurchaseItemBanner[] banners = UnityEngine.Object.FindObjectsOfType<CreatePurchaseItemBanner>();
		Assert.Equal(new[] { "coin_100", "coin_500" }, banners.Select(b => b._model._product_list).OrderBy(id => id));
		Assert.True(Shows("コイン500個"));

		banners.First(b => b._model._product_list == "coin_500").GetComponentInChildren<Button>().onClick.Invoke();
		Program.Settle();

		Assert.True(Shows("コイン500個を"));
	}
}
