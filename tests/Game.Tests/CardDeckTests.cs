using System;
using System.IO;
using UnityEngine;
using Xunit;

// The team formation screen behind the card menu.
public class CardDeckTests : PlayerTests
{
	[Fact]
	public void TeamFormationButtonOpensTheMainTeamWithItsCostFromTheServerTeamList()
	{
		BootToHomeAsTheServerUser();
		Program.Command("call MainMenu.changeSceneCard", Console.Out);
		Program.Settle();

		Program.Command("tap チーム編成/_button", Console.Out);
		Program.Settle();

		Assert.Equal(SceneManager.Scenes.CardDeck, SceneManager.Instance._currentScene);
		Assert.True(StartTests.Shows("チームA") && StartTests.Shows("18 / 50"));
	}
}
