using System;
using System.Linq;
using System.Reflection;
using Torrenia.Fc.MatchingBattle;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The matching battle's teams, from the user battle's banner and the points event's top: a card of the main team's
// assist team chosen in its popup, the teams saved, and the screen opened again from what the server kept.
public class MatchingTeamTests : PlayerTests
{
	// the user cards of a team: the main team, or the assist team of main card n (the team at index n + 2)
	static int[] Team(int? assistOf = null)
	{
		var model = (MatchingBattleDeckModel)typeof(MatchingBattleDeck).GetField("_matchingModel", BindingFlags.Instance | BindingFlags.NonPublic)
			.GetValue(UnityEngine.Object.FindObjectOfType<MatchingBattleDeck>());
		return model._matchingDeckList[assistOf.HasValue ? assistOf.Value + 2 : model._mainTeamNumber].Select(p => p._userCardId).ToArray();
	}

	static void Open()
	{
		Run("call MainMenu.changeSceneUserBattle", "tap BannerClick", "tap _buttonList6/_button");
		Assert.Equal(SceneManager.Scenes.MatchingBattleDeck, SceneManager.Instance._currentScene);
	}

	[Fact]
	public void ACardChosenForAnAssistTeamIsSavedAndReadBack()
	{
		BootToHomeAsTheServerUser();
		Open();
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Team());
		Assert.Equal(new[] { 0, 0, 0, 0, 0 }, Team(1));

		// the second main card's assist team, its first place: the cards of the main team can't be chosen, the others can
		Run("tap _mainDeckIconList1/_button", "tap _assistDeckIconList0/_button");
		for (int card = 1; SceneManager.Instance._currentScene == SceneManager.Scenes.CardDeckSelectCard; card++)
			Run("tap _prefab(Clone)/button#" + card);
		Run("tap _decideButton", "call MainMenu.changeSceneHome");
		Open();
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Team());
		Assert.Contains(Team(1)[0], new[] { 6, 7, 8 });

		// the teams' characters: the main team's five, the one card of the second card's assist team
		Run("tap _openSdCharaButton");
		var all = UnityEngine.Object.FindObjectOfType<AllDeckView>();
		Func<string, bool[]> shown = name => Enumerable.Range(0, 5).Select(i => all.transform.Find(name + i).GetComponent<Image>().enabled).ToArray();
		Assert.Equal(new[] { true, true, true, true, true }, shown("_mainDeck"));
		Assert.Equal(new[] { false, false, false, false, false }, shown("_assistDeck_1"));
		Assert.Equal(new[] { true, false, false, false, false }, shown("_assistDeck_2"));
	}
}
