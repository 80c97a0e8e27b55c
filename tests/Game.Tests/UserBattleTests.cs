using System;
using System.IO;
using UnityEngine;
using Xunit;

// The user battle from its start scene (as the deck choice pushes it) to the result screens, against the server stand-in.
[Collection("EngineLoop")]
public class UserBattleTests : IDisposable
{
	readonly string _folder = Path.Combine(Path.GetTempPath(), "userbattle-tests-" + Guid.NewGuid().ToString("N"));
	readonly GameServer _server;

	public UserBattleTests()
	{
		EngineLoop.Reset();
		_server = Program.Start(_folder);
		Program.Settle();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		_server.Dispose();
		Directory.Delete(_folder, true);
	}

	[Fact]
	public void SkippedBattleReportsItsResultAndShowsTheResultScreen()
	{
		PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_CODE.ToString(), CryptAES.getEncryptString("1000001"));
		PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_KEY.ToString(), CryptAES.getEncryptString("5e1c0a7d9b2f4e6a8c3d1f0b7a9e2c4d"));
		UserInfo.setUserData(UserInfo.getUserIdCryptAES(), UserInfo.getUserKeyCryptAES());
		TutorialManager.Instance.executionTutorialEnd();
		Program.Command("call Title.changeScene", Console.Out);
		Program.Settle();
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
