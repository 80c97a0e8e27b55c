using System;
using System.Linq;
using System.Reflection;
using Torrenia.Fc.MatchingBattle;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The matching battle's teams, pushed as the points event's top pushes them: a card chosen anew for a place of the main
// team in its assist popup, the teams saved, and the screen opened again from what the server kept.
public class MatchingTeamTests : PlayerTests
{
	static int[] MainTeam()
	{
		var model = (MatchingBattleDeckModel)typeof(MatchingBattleDeck).GetField("_matchingModel", BindingFlags.Instance | BindingFlags.NonPublic)
			.GetValue(UnityEngine.Object.FindObjectOfType<MatchingBattleDeck>());
		return model._matchingDeckList[model._mainTeamNumber].Select(p => p._userCardId).ToArray();
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Command(command, Console.Out);
			Program.Settle();
		}
	}

	static void Push()
	{
		SceneManager.Instance.pushScene(SceneManager.Scenes.MatchingBattleDeck);
		Program.Settle();
	}

	[Fact]
	public void ACardChosenForTheMainTeamIsSavedAndReadBack()
	{
		BootToHomeAsTheServerUser();
		Push();
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, MainTeam());

		// the second card's assist popup, its main card chosen anew: the first card, so the two swap places
		Run("tap _mainDeckIconList1/_button", "tap _mainCharaIcon/_button");
		Text first = UnityEngine.Object.FindObjectsOfType<Text>().Single(t => t.name == "levelText" && t.text == "Lv.10"); // card 1
		Run("tap " + first.transform.parent.parent.parent.name + "/_prefab(Clone)/button", "tap _decideButton");
		SceneManager.Instance.pushScene(SceneManager.Scenes.Home);
		Program.Settle();
		Push();
		Assert.Equal(new[] { 2, 1, 3, 4, 5 }, MainTeam());

		// the teams' characters: the main team's five, the assist teams' places empty
		Run("tap _openSdCharaButton");
		var all = UnityEngine.Object.FindObjectOfType<AllDeckView>();
		Func<string, Image[]> images = name => Enumerable.Range(0, 5).Select(i => all.transform.Find(name + i).GetComponent<Image>()).ToArray();
		Assert.All(images("_mainDeck"), i => Assert.True(i.enabled));
		Assert.All(images("_assistDeck_1"), i => Assert.False(i.enabled));
	}
}
