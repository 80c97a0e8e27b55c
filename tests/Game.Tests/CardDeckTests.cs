using System;
using System.IO;
using UnityEngine;
using Xunit;

// The team formation screen behind the card menu.
[Collection("EngineLoop")]
public class CardDeckTests : IDisposable
{
	readonly string _folder = Path.Combine(Path.GetTempPath(), "carddeck-tests-" + Guid.NewGuid().ToString("N"));
	readonly GameServer _server;

	public CardDeckTests()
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
	public void TeamFormationButtonOpensTheMainTeamWithItsCostFromTheServerTeamList()
	{
		StartTests.BootToHomeAsTheServerUser();
		Program.Command("call MainMenu.changeSceneCard", Console.Out);
		Program.Settle();

		Program.Command("tap チーム編成/_button", Console.Out);
		Program.Settle();

		Assert.Equal(SceneManager.Scenes.CardDeck, SceneManager.Instance._currentScene);
		Assert.True(StartTests.Shows("チームA") && StartTests.Shows("18 / 50"));
	}
}
