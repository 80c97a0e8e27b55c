using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The items (scenes Item, ItemList) for a signed-in player, from the menu: a recovery item's use with its confirmation,
// a material's view, and the recovery amounts and limits they rest on. The server data's user holds 3 stamina drinks
// (half the maximum each, use_max 3), 2 BP drinks (use_max 2) and 5 enhancement stones; stamina 40/60, BP 3/5.
public class ItemTests : PlayerTests
{
	public ItemTests()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneMenu", "tap LeftIconButton01(Clone)/_button/_target#2");
	}

	static Button[] UseButtons()
	{
		return UnityEngine.Object.FindObjectsOfType<ItemExecutionButtonView>().Select(v => v.GetComponentInChildren<Button>()).ToArray();
	}

	[Fact]
	public void StaminaDrinkUseShowsTheChangeRecoversAndTheFullStaminaTurnsItsButtonsOff()
	{
		Run("tap LeftIconButton01(Clone)/_button/_target#1", "call ItemExecutionButtonView#1.clickEvent");
		Assert.Equal("3本", Text("_currentitem"));
		Assert.Equal("2本", Text("_afteritem"));

		Run("tap OK");

		Assert.True(Shows("スタミナを回復しました。"));
		Assert.Equal("<color='#ff0000'>70</color>/60", Text("_objStaminaValue"));
		Assert.Equal("<color='#F63699'>   2</color>本", Text("ItemBanner(Clone)/_textPlayerNum"));
		Assert.Equal(new[] { false, false, true, true }, UseButtons().Select(b => b.interactable));
	}

	[Fact]
	public void MaterialsShowTheirCountWithoutAUseButton()
	{
		Run("tap LeftIconButton01(Clone)/_button/_target#2");

		Assert.Equal("強化石", Text("_textName"));
		Assert.Equal("<color='#F63699'>   5</color>個", Text("_textPlayerNum"));
		Assert.Empty(UseButtons());
	}

	[Fact]
	public void UseManagerSetUpAgainWithTheSameListLeavesItsMaterialsAsTheyWere()
	{
		ApiResult answer = null;
		ApiManager.Instance.StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_USER_ITEM_LIST, r => answer = r));
		Program.Settle();
		var list = new ItemUserListModel();
		list.DeSerialize(answer._data);
		var manager = new GameObject("ItemUseManager").AddComponent<ItemUseManager>();

		manager.init(list, r => { });
		manager.init(list, r => { });

		Assert.Equal(new[] { "強化石" }, list._evoList.Select(m => m._name));
	}

	// a use recovers the item's rate of the maximum (rounded) times the count: single or all at once (use_max)
	[Theory]
	[InlineData(1, "40", "70")] // stamina drink: 60 × 0.5
	[InlineData(2, "40", "130")] // three at once
	[InlineData(3, "3", "6")] // BP drink: 5 × 0.5 rounds to 3
	[InlineData(4, "3", "9")] // two at once
	public void RecoveryConfirmationShowsThePointsAfterTheUse(int button, string before, string after)
	{
		Run("tap LeftIconButton01(Clone)/_button/_target#1", "call ItemExecutionButtonView#" + button + ".clickEvent");

		Assert.Equal(before, Text("_currentpoint"));
		Assert.Equal(after, Text("_afterpoint"));
	}
}
