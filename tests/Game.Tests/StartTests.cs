using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start: GameStartup's objects against the server stand-in, in-process on loopback.
[Collection("EngineLoop")]
public class StartTests : IDisposable
{
	readonly string _folder = Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N"));
	readonly GameServer _server;

	public StartTests()
	{
		EngineLoop.Reset();
		_server = Program.Start(_folder);
		Program.Settle();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		_server.Dispose();
		Directory.Delete(_folder, true);
	}

	internal static bool Shows(string text)
	{
		return UnityEngine.Object.FindObjectsOfType<Text>().Any(t => t.text == text);
	}

	// A phone that kept the server data's user (1000001, tutorial cleared), as a data takeover leaves it, taps Title.
	internal static void BootToHomeAsTheServerUser()
	{
		PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_CODE.ToString(), CryptAES.getEncryptString("1000001"));
		PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_KEY.ToString(), CryptAES.getEncryptString("5e1c0a7d9b2f4e6a8c3d1f0b7a9e2c4d"));
		UserInfo.setUserData(UserInfo.getUserIdCryptAES(), UserInfo.getUserKeyCryptAES());
		TutorialManager.Instance.executionTutorialEnd();
		Program.Command("call Title.changeScene", Console.Out);
		Program.Settle();
	}

	[Fact]
	public void SavedUserWithTutorialClearedBootsToHomeWithTheirLevel()
	{
		BootToHomeAsTheServerUser();

		Assert.Equal(SceneManager.Scenes.Home, SceneManager.Instance._currentScene);
		Assert.True(Shows("12"));
	}

	[Fact]
	public void MenuListsItsButtonsFromTheNodePrefabs()
	{
		BootToHomeAsTheServerUser();

		Program.Command("call MainMenu.changeSceneMenu", Console.Out);
		Program.Settle();

		Assert.Equal(SceneManager.Scenes.Menu, SceneManager.Instance._currentScene);
		Assert.True(Shows("ショップ") && Shows("タイトルへ戻る"));
	}

	[Fact]
	public void PathWithoutPayloadAnswersFatalAndTheClientOpensItsErrorPopup()
	{
		ApiResult answer = null;
		ApiManager.Instance.StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_SHOP_BANNER, r => answer = r));
		Program.Settle();

		Assert.Equal(ApiResult.STATUS.FATAL, answer._apiStatus);
		Assert.True(Shows(DefsStr.PopupTitle.COMMUNICATION_ERROR));
	}
}
