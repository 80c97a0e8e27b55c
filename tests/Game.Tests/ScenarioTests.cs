using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stories (ScenarioTop and its character, event and quest menus) for a signed-in player: an episode played through
// the Utage stand-in to its end, a character's episode recorded read, and each menu's way back.
public class ScenarioTests : PlayerTests
{
	public ScenarioTests()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneScenario");
	}

	new static string Text(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text != "" && PathOf(t.transform).EndsWith("/" + name)).Select(t => t.text).FirstOrDefault() ?? "";
	}

	static void PlayToTheEnd()
	{
		Assert.Equal(SceneManager.Scenes.ScenarioExecution, SceneManager.Instance._currentScene);
		Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<Utage.AdvEngine>().IsEndScenario, 300));
		Program.Settle();
		Run("tap _fadeButton");
	}

	[Fact]
	public void QuestEpisodePlaysItsScenarioToTheEndAndTheTapReturnsToTheEpisodes()
	{
		Run("call ScenarioTop.onClickQuestButton", "tap _selectButton", "tap _selectButton", "tap OK");
		PlayToTheEnd();

		Assert.Equal(SceneManager.Scenes.ScenarioQuestEpisord, SceneManager.Instance._currentScene);
	}

	[Fact]
	public void CharacterEpisodePlayedWithAutoIsRecordedReadSoTheCharacterHasNoneUnread()
	{
		Run("call ScenarioTop.onClickCharacterButton");
		Assert.Equal("ミナ", Text("_parentList0/_prefab(Clone)/_name"));
		Assert.Equal("1", Text("_parentList0/_prefab(Clone)/_unreadText"));

		Run("tap _parentList0/_prefab(Clone)/_button", "tap itemPrefab(Clone)/_button#2", "tap OK", "tap _animationButton", "tap _autoButton/button");
		Assert.True(GameObject.Find("onImage").activeSelf);
		PlayToTheEnd();
		Assert.Equal(SceneManager.Scenes.ScenarioCharacterEpisord, SceneManager.Instance._currentScene);

		Run("tap _objBackButton");
		Assert.Equal("0", Text("_parentList0/_prefab(Clone)/_unreadText"));
	}

	// a quest with unread episodes shows the new marker on its button, one with none doesn't
	[Fact]
	public void AQuestWithUnreadEpisodesShowsTheNewMarker()
	{
		Run("call ScenarioTop.onClickQuestButton");
		var marks = UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.name == "_objNewImage").Select(i => i.enabled);
		Assert.Equal(new[] { true, false }, marks);
	}

	// the back button leads from the episodes to their menu, and from the menu to ScenarioTop
	[Theory]
	[InlineData("onClickCharacterButton", "_parentList0/_prefab(Clone)/_button", SceneManager.Scenes.ScenarioCharacterEpisord, SceneManager.Scenes.ScenarioCharacter)]
	[InlineData("onClickEventButton", "_selectButton", SceneManager.Scenes.ScenarioEventEpisord, SceneManager.Scenes.ScenarioEvent)]
	[InlineData("onClickQuestButton", "_selectButton", SceneManager.Scenes.ScenarioQuestEpisord, SceneManager.Scenes.ScenarioQuest)]
	public void EachMenuGoesBackToItsMenuAndThenToTheTop(string menu, string row, SceneManager.Scenes episodes, SceneManager.Scenes back)
	{
		Run("call ScenarioTop." + menu, "tap " + row);
		Assert.Equal(episodes, SceneManager.Instance._currentScene);

		Run("tap _objBackButton");
		Assert.Equal(back, SceneManager.Instance._currentScene);

		Run("tap _objBackButton");
		Assert.Equal(SceneManager.Scenes.ScenarioTop, SceneManager.Instance._currentScene);
	}
}
