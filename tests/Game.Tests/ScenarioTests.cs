using System;
using System.IO;
using UnityEngine;
using Xunit;

// A quest episode's story (scene ScenarioExecution) for a signed-in player, from the server stand-in's scenario table.
[Collection("EngineLoop")]
public class ScenarioTests : IDisposable
{
	readonly string _folder = Path.Combine(Path.GetTempPath(), "scenario-tests-" + Guid.NewGuid().ToString("N"));
	readonly GameServer _server;

	public ScenarioTests()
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

	[Fact]
	public void QuestEpisodePlaysItsScenarioToTheEndAndTheTapReturnsToTheEpisodes()
	{
		foreach (string line in new[] { "call MainMenu.changeSceneScenario", "call ScenarioTop.onClickQuestButton", "tap _selectButton", "tap _selectButton", "tap OK" })
		{
			Program.Command(line, Console.Out);
			Program.Settle();
		}
		Assert.Equal(SceneManager.Scenes.ScenarioExecution, SceneManager.Instance._currentScene);
		Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<Utage.AdvEngine>().IsEndScenario, 300));
		Program.Settle();

		Program.Command("tap _fadeButton", Console.Out);
		Program.Settle();

		Assert.Equal(SceneManager.Scenes.ScenarioQuestEpisord, SceneManager.Instance._currentScene);
	}
}
