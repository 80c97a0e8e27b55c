using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The gacha screen (scene GachaDetail) for a signed-in player, against the server stand-in's gacha list.
public class GachaTests : PlayerTests
{
	public GachaTests()
	{
		BootToHomeAsTheServerUser();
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
