using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The shop (scene Shop) and its exchange (scene ExchangeShop) for a signed-in player, as taps lead from Home's header:
// a capacity expansion and a recovery by paid stones, an exchange, and the count cap it rests on. The server data's user
// holds 150 stones (120 free), stamina 40/60, 30 exchange medals; its equipment limit is 100, its card limit 200 (the cap).
public class ShopTests : PlayerTests
{
	public ShopTests()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenuHeader.changeSceneShop");
	}

	// the shop's buttons, in its order: 5 card limit, 6 equipment limit, 3 the item exchange, 10 stamina recovery
	static string ShopButton(int n)
	{
		return "tap prefab(Clone)/button#" + n;
	}

	[Fact]
	public void ExpansionTakesAStoneForFiveMoreAndTheCardLimitAtItsCapIsRefused()
	{
		Run(ShopButton(6), "tap OK");
		Assert.True(Shows("虹ダイヤ所持数：149個") && Shows("グラシュ数上限：105"));
		Assert.Equal("149", Text("_objPaidItems"));

		Run("tap OK", ShopButton(5));
		Assert.True(Shows("選手上限：200<color='#e6669a'> → </color><color='#e6669a'>上限値です</color>"));
		Run("tap OK");

		Assert.True(Shows("上限値に達しています"));
		Assert.Equal("149", Text("_objPaidItems"));
	}

	[Fact]
	public void ExpansionMessageShowsItsLinesInTheSizeTheyAskFor()
	{
		Run(ShopButton(6), "tap OK");
		Assert.Equal(20, UnityEngine.Object.FindObjectsOfType<Text>().First(t => t.text == "虹ダイヤ所持数：149個").fontSize);
	}

	[Fact]
	public void StaminaRecoveryByAStoneAddsTheMaximum()
	{
		Run(ShopButton(10), "tap _diaButton");
		Assert.Equal("40", Text("_currentpoint"));
		Assert.Equal("100", Text("_afterpoint"));

		Run("tap OK");

		Assert.True(Shows("スタミナを回復しました。"));
		Assert.Equal("<color='#ff0000'>100</color>/60", Text("_objStaminaValue"));
		Assert.Equal("149", Text("_objPaidItems"));
	}

	[Fact]
	public void ExchangeOfThreeDrinksTakesThirtyMedals()
	{
		Run(ShopButton(3));
		Assert.Equal("30", Text("_exchangeMaterialInformationList0/_value"));

		Run("tap ExchangeItemNode(Clone)/_button#1", "hold _onNumberList0/upEventTrigger 1", "hold _onNumberList0/upEventTrigger 1");
		Assert.Equal("30 → 0", Text("_afterExchangeItemList0/_value"));
		Run("tap _exchangeButton", "tap okButton");

		Assert.Equal("0", Text("_exchangeMaterialInformationList0/_value"));
		Assert.Equal("120", Text("_exchangeMaterialInformationList1/_value"));
	}

	// the count stays between 1 and what the materials and the stock allow: 30 medals buy 3 drinks (10 each), 1 ticket
	// (20 medals and 10 free stones, 3 in stock); リオ (50 medals) none
	[Theory]
	[InlineData(1, "up0 up0 up0 up0", 3)]
	[InlineData(1, "up1", 3)]
	[InlineData(1, "up0 down0 down0", 1)]
	[InlineData(2, "up0 up1", 1)]
	[InlineData(3, "up0", 0)]
	public void ExchangeCountStaysWithinWhatTheMaterialsAllow(int item, string presses, int count)
	{
		Run(ShopButton(3), "tap ExchangeItemNode(Clone)/_button#" + item);
		string digits = count > 0 ? "_onNumberList" : "_offNumberList";
		foreach (string press in presses.Split(' '))
			Run("hold " + digits + press.Substring(press.Length - 1) + "/" + press.Substring(0, press.Length - 1) + "EventTrigger 1");

		Assert.Equal(count.ToString(), Text("_selectNumber/" + digits + "0/_valueText"));
		Assert.Equal(count > 0, GameObject.Find("_exchangeButton").GetComponent<Button>().interactable);
	}
}
