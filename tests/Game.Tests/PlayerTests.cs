using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// What the tests of the running game share: the player's start (GameStartup's objects against the server stand-in,
// in-process on loopback) in a folder of its own, and the way back to Home as the server data's user.
[Collection("EngineLoop")]
public abstract class PlayerTests : IDisposable
{
	readonly string _folder = Path.Combine(Path.GetTempPath(), "player-tests-" + Guid.NewGuid().ToString("N"));
	readonly GameServer _server;

	protected PlayerTests()
	{
		EngineLoop.Reset();
		// a new phone starts the game afresh: no master data cached by an earlier test
		CacheMasterDataManager._CacheMasterDataList = null;
		_server = Program.Start(_folder);
		Program.Settle();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		_server.Dispose();
		Directory.Delete(_folder, true);
	}

	protected static bool Shows(string text)
	{
		return UnityEngine.Object.FindObjectsOfType<Text>().Any(t => t.text == text);
	}

	// A phone that kept the server data's user (1000001, tutorial cleared), as a data takeover leaves it, taps Title
	// (and skips the login bonus that the day's first login shows).
	protected static void BootToHomeAsTheServerUser()
	{
		PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_CODE.ToString(), CryptAES.getEncryptString("1000001"));
		PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_KEY.ToString(), CryptAES.getEncryptString("5e1c0a7d9b2f4e6a8c3d1f0b7a9e2c4d"));
		UserInfo.setUserData(UserInfo.getUserIdCryptAES(), UserInfo.getUserKeyCryptAES());
		TutorialManager.Instance.executionTutorialEnd();
		Program.Command("call Title.changeScene", Console.Out);
		Program.Settle();
		if (SceneManager.Instance._currentScene == SceneManager.Scenes.LoginBonusAnim)
		{
			Program.Command("tap _skipButton", Console.Out);
			Program.Settle();
		}
	}
}
