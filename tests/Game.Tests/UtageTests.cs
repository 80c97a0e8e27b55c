using System;
using System.IO;
using UnityEngine;
using Utage;
using Xunit;

[Collection("EngineLoop")]
public class UtageTests : IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "utage-tests-" + Guid.NewGuid().ToString("N"));
	readonly AdvEngine engine;

	public UtageTests()
	{
		EngineLoop.Reset();
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "Boot.tsv"),
			"Command\tArg1\tArg6\n" +
			"*Start\t\t\n" +
			"*Wait\t\t\n" +
			"Wait\t\t1\n" +
			"*FadeIn\t\t\n" +
			"FadeIn\t\t\n");
		var utage = new GameObject("Utage");
		engine = utage.AddComponent<AdvEngine>();
		var starter = utage.AddComponent<AdvEngineStarter>();
		starter.setUrl(Path.Combine(dir, "Boot.tsv"), dir);
		starter.LoadEngine();
		// The empty Start part ends once the table has loaded.
		engine.StartGame("Start");
		Assert.True(EngineLoop.RunUntil(() => engine.IsEndScenario, 1000));
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		Directory.Delete(dir, true);
	}

	float SecondsToEnd(string label)
	{
		float start = Time.time;
		engine.StartGame(label);
		Assert.True(EngineLoop.RunUntil(() => engine.IsEndScenario, 1000));
		return Time.time - start;
	}

	[Fact]
	public void WaitRowHoldsTheScenarioForItsSeconds()
	{
		Assert.InRange(SecondsToEnd("Wait"), 1f, 1f + 2f / 30f);
	}

	[Fact]
	public void FadeInWithEmptyCellsFadesForTheDefaultTime()
	{
		Assert.InRange(SecondsToEnd("FadeIn"), 0.2f, 0.2f + 2f / 30f);
	}
}
