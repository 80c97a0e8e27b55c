using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The gacha screen (scene GachaDetail) for a signed-in player, against the server stand-in's gacha list.
[Collection("EngineLoop")]
public class GachaTests : IDisposable
{
	readonly string _folder = Path.Combine(Path.GetTempPath(), "gacha-tests-" + Guid.NewGuid().ToString("N"));
	readonly GameServer _server;

	public GachaTests()
	{
		EngineLoop.Reset();
		_server = Program.Start(_folder);
		Program.Settle();
		PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_CODE.ToString(), CryptAES.getEncryptString("1000001"));
		PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_KEY.ToString(), CryptAES.getEncryptString("5e1c0a7d9b2f4e6a8c3d1f0b7a9e2c4d"));
		UserInfo.setUserData(UserInfo.getUserIdCryptAES(), UserInfo.getUserKeyCryptAES());
		TutorialManager.Instance.executionTutorialEnd();
		Program.Command("call Title.changeScene", Console.Out);
		Program.Settle();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		_server.Dispose();
		Directory.Delete(_folder, true);
	}

	static bool Shows(string text)
	{
		return UnityEngine.Object.FindObjectsOfType<Text>().Any(t => t.text == text);
	}

	[Fact]
	public void EachDrawOfTheRareGachaHasItsButtonWhichConfirmsOrTellsTheWalletIsShort()
	{
		SceneManager.Instance.pushScene(SceneManager.Scenes.GachaDetail);
		Program.Settle();

		GachaExecutionButtonView[] buttons = UnityEngine.Object.FindObjectsOfType<GachaExecutionButtonView>();
		Assert.Equal(new[] { 1, 10 }, buttons.Select(b => b._model._gachaCnt).OrderBy(n => n));

		buttons.First(b => b._model._gachaCnt == 10).clickEvent();
		Program.Settle();
		Assert.True(Shows("虹ダイヤが不足しています"));

		buttons.First(b => b._model._gachaCnt == 1).clickEvent();
		Program.Settle();
		Assert.True(Shows("よろしいですか？"));
	}
}
