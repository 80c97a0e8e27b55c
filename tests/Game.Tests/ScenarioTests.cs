using System;
using System.IO;
using UnityEngine;
using Xunit;

// A quest episode's story (scene ScenarioExecution) for a signed-in player, from the server stand-in's scenario table.
public class ScenarioTests : PlayerTests
{
	public ScenarioTests()
	{
		BootToHomeAsTheServerUser();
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
