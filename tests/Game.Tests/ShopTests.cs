using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The shop (scene Purchase) for a signed-in player, against the server stand-in's purchase list.
[Collection("EngineLoop")]
public class ShopTests : IDisposable
{
	readonly string _folder = Path.Combine(Path.GetTempPath(), "shop-tests-" + Guid.NewGuid().ToString("N"));
	readonly GameServer _server;

	public ShopTests()
	{
		EngineLoop.Reset();
		_server = Program.Start(_folder);
		Program.Settle();
		PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_CODE.ToString(), CryptAES.getEncryptString("1000001"));
		PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_KEY.ToString(), CryptAES.getEncryptString("5e1c0a7d9b2f4e6a8c3d1f0b7a9e2c4d"));
		UserInfo.setUserData(UserInfo.getUserIdCryptAES(), UserInfo.getUserKeyCryptAES());
		TutorialManager.Instance.executionTutorialEnd();
		Program.Command("call Title.changeScene", Console.Out);
		Program.Settle();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		_server.Dispose();
		Directory.Delete(_folder, true);
	}

	static bool Shows(string text)
	{
		return UnityEngine.Object.FindObjectsOfType<Text>().Any(t => t.text == text);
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
