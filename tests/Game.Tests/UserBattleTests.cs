using System;
using System.IO;
using UnityEngine;
using Xunit;

// The user battle from its start scene (as the deck choice pushes it) to the result screens, against the server stand-in.
public class UserBattleTests : PlayerTests
{
	[Fact]
	public void SkippedBattleReportsItsResultAndShowsTheResultScreen()
	{
		BootToHomeAsTheServerUser();
		SceneManager.Instance.pushScene(SceneManager.Scenes.UserBattleAnimStart);
		Program.Settle();

		foreach (string command in new[] { "call UserBattleStartCutInManager.onClickSkip", "tap OK" })
		{
			Program.Command(command, Console.Out);
			Program.Settle();
		}
		Assert.Equal(SceneManager.Scenes.UserBattleAnimResult, SceneManager.Instance._currentScene);
		Assert.Equal(1, PlayerPrefs.GetInt(Defs.PLAYER_PREFS_KEY.USER_BATTLE_RESULT.ToString(), 0));

		Program.Command("tap _button", Console.Out);
		Program.Settle();
		Assert.Equal(SceneManager.Scenes.UserBattleResult, SceneManager.Instance._currentScene);
	}
}
