using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The team formation screen behind the card menu, and the card box's rows in the scene's slots.
public class CardDeckTests : PlayerTests
{
	[Fact]
	public void CardBoxShowsOneThumbnailPerOwnedCardInTheRowsSlots()
	{
		BootToHomeAsTheServerUser();
		Program.Command("call MainMenu.changeSceneCard", Console.Out);
		Program.Settle();

		Program.Command("tap 名簿/_button", Console.Out);
		Program.Settle();

		var levels = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>().Where(t => t.name == "levelText" && t.text != "").Select(t => t.text);
		Assert.Equal(new[] { "Lv.1", "Lv.1", "Lv.1", "Lv.1", "Lv.5", "Lv.5", "Lv.10", "Lv.10" }, levels); // by attack, ascending: rows of 6 and 2
	}

	[Fact]
	public void TeamFormationButtonOpensTheMainTeamWithItsCostFromTheServerTeamList()
	{
		BootToHomeAsTheServerUser();
		Program.Command("call MainMenu.changeSceneCard", Console.Out);
		Program.Settle();

		Program.Command("tap チーム編成/_button", Console.Out);
		Program.Settle();

		Assert.Equal(SceneManager.Scenes.CardDeck, SceneManager.Instance._currentScene);
		Assert.True(StartTests.Shows("チームA") && StartTests.Shows("28 / 50"));
	}
}
