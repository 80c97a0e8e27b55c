using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Account: Home's banners, notices and character, the menu, the login bonus, maintenance, and the written classes they rest on.
public class AccountTests : PlayerTests
{
	/// <summary>A root whose close waits for good on an API error (a path without payload answers FATAL; its popup offers Title).</summary>
	public class ClosingOnAnError : MonoBehaviourBase
	{
		public override IEnumerator closeScene(SceneManager.Scenes nextScene)
		{
			yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_SHOP_BANNER, null));
		}
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Command(command, Console.Out);
			Program.Settle();
		}
	}

	[Fact]
	public void TitleFromTheErrorPopupOfAClosingSceneGetsThroughThePushQueuedBehindIt()
	{
		EngineLoop.SceneTable["Debug"] = typeof(ClosingOnAnError);
		SceneManager.Instance.pushScene(SceneManager.Scenes.Debug);
		Program.Settle();
		SceneManager.Instance.pushScene(SceneManager.Scenes.Home);
		Program.Settle(300);
		Assert.True(Shows(DefsStr.PopupTitle.COMMUNICATION_ERROR));

		Run("tap " + DefsStr.PopupButtonText.TO_TITLE);

		Assert.Equal(SceneManager.Scenes.Title, SceneManager.Instance._currentScene);
		Assert.False(SceneManager.Instance._IsNowLoading);
	}

	[Fact]
	public void MaintenanceShowsItsMessageWhenAButtonsRequestFindsTheServerInMaintenance()
	{
		BootToHomeAsTheServerUser();
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "server", GameServer.MaintenanceFile), "メンテナンス中");

		Run("call MainMenu.changeSceneQuest");

		Assert.Equal(SceneManager.Scenes.Maintenance, SceneManager.Instance._currentScene);
		Assert.True(Shows("メンテナンス中"));
	}
}
