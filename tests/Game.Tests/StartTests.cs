using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start: GameStartup's objects against the server stand-in, in-process on loopback.
public class StartTests : PlayerTests
{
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
		ApiManager.Instance.StartCoroutine(ApiManager.Instance.requestApi(Api.Url.DXP, r => answer = r));
		Program.Settle();

		Assert.Equal(ApiResult.STATUS.FATAL, answer._apiStatus);
		Assert.True(Shows(DefsStr.PopupTitle.COMMUNICATION_ERROR));
	}
}
