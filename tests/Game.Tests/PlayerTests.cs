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
	GameServer _server;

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
		// the screens keep choices (card type, menu, the draw, the edited team) in the game's Cache: none for the next phone
		Cache.getInstance().clear();
		EngineLoop.Reset();
		_server.Dispose();
		Directory.Delete(_folder, true);
	}

	// the same phone's next run: the player's start again in the same folder, the server at the same address (as GAME_SERVER keeps it)
	protected void StartAgain()
	{
		Cache.getInstance().clear();
		CacheMasterDataManager._CacheMasterDataList = null;
		EngineLoop.Reset();
		_server.Dispose();
		_server = Program.Start(_folder, Defs.SERVER);
		Program.Settle();
	}

	// the player's commands, each followed by frames until the game is idle
	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Command(command, Console.Out);
			Program.Settle();
		}
	}

	// the text that the newest active object whose path ends so shows (as show prints it)
	protected static string Text(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text != "" && PathOf(t.transform).EndsWith("/" + name)).Select(t => t.text).LastOrDefault() ?? "";
	}

	protected static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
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
