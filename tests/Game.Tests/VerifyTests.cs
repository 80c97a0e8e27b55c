using System;
using System.Linq;
using UnityEngine.UI;
using Xunit;

// What the merged parts met on, as a player taps it from Home as the server data's user: a popup closed and opened
// again keeps what it showed (the recovery's confirmation after the paid stones' Cancel), and a ranking popup's tab
// shows its own list only (the circle event's circles without the players).
public class VerifyTests : PlayerTests
{
	public VerifyTests()
	{
		BootToHomeAsTheServerUser();
	}

	static string[] Texts(string path)
	{
		return UnityEngine.Object.FindObjectsOfType<Text>().Where(t => PathOf(t.transform).EndsWith(path)).Select(t => t.text).ToArray();
	}

	[Fact]
	public void CancelOnThePaidStonesBringsBackTheRecoveryConfirmationWithItsText()
	{
		Run("call MainMenuHeader.changeSceneShop", "tap prefab(Clone)/button#10", "tap _diaButton", "tap キャンセル");

		Assert.Equal(new[] { "虹ダイヤまたはアイテムを使用して", "スタミナを回復しますか？" }, Texts("_objPopupItemConfirmation/ViewItemConfirmation(Clone)/_objCreateList/PopupTextView(Clone)/Text(Clone)"));
		Assert.True(Shows("閉じる"));
	}

	[Fact]
	public void TheCircleEventRankingsCircleTabShowsTheCirclesOnly()
	{
		Run("tap 閉じる", "drag _objEventBanner 100", "tap _objEventBanner/_objBannerObjectParent/BannerObject(Clone)",
			"tap _buttonList0/_button", "tap ViewCircleEventRankingView(Clone)/circleButton");

		Assert.Empty(Texts("EventRankingOtherNode(Clone)/_nameText"));
		Assert.Equal(new[] { "ひだまり", "ほしのわ", "あかつき" }, Texts("CircleEventRankingNode(Clone)/circleNameText"));
	}
}
