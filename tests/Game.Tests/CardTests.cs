using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torrenia.Fc.Master;
using Torrenia.Fc.Test.Thumbnail;
using UnityEngine.UI;
using Xunit;

// The card jobs behind the card menu and the album, as a player taps them from Home as the server data's user
// (cards 1-5 in every team, 6-8 free; card 1 is ミナ Lv.10, card 4 サキ at full limit break; gear 11, 13, 15 木の剣, 12 and 14
// 革の盾), and the rules they rest on.
public class CardTests : PlayerTests
{
	const string Row2 = "itemPrefab(Clone)/_parentList{0}/_prefab(Clone)/button#2";
	const string Material = "itemPrefab(Clone)/_parentList{0}/_thumbnailPrefab(Clone)/button"; // the material list's first row (#2 the second)

	static string[] MaterialLevels()
	{
		return UnityEngine.Object.FindObjectsOfType<Text>().Where(t => PathOf(t.transform).StartsWith("CardCompositionMaterial/_thumbnailScrollView") && t.name == "levelText").Select(t => t.text).ToArray();
	}

	[Fact]
	public void CardBoxMovesAFreeCardToStorageAndBackButNotACardInATeam()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "tap 名簿/_button", "tap _changeModeButton",
			"tap _parentList0/_prefab(Clone)/button", "tap _parentList5/_prefab(Clone)/button", // card 3 (in the teams), card 7
			"call CardBox.openConfirmation", "tap _popUp/_okButton");
		Assert.Equal("7/200", Text("_cardPossessionText"));

		Run("tap _otherElementButton", "tap _changeModeButton", "tap _parentList0/_prefab(Clone)/button", "call CardBox.openConfirmation", "tap _popUp/_okButton");

		Assert.Equal("0/100", Text("_cardPossessionText"));
	}

	[Fact]
	public void AlbumOpensAnOwnedCardAndIgnoresTheUnownedOne()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneMenu", "tap LeftIconButton01(Clone)/_button/_target#3", "tap _parentList3/_prefab(Clone)/button");
		Assert.False(Shows("サキ・覚醒"));

		Run("tap _parentList0/_prefab(Clone)/button");

		Assert.Equal("ミナ", Text("_detailWindow/_name"));
	}

	[Fact]
	public void SaleOfTwoFreeCardsPaysTheirPricesAndRefusesACardInATeam()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "tap 引退/_button",
			"tap itemPrefab(Clone)/_parentList3/_prefab(Clone)/button", "tap itemPrefab(Clone)/_parentList5/_prefab(Clone)/button", // cards 8 (300) and 7 (200)
			"tap " + string.Format(Row2, 1)); // card 1, in the teams
		Assert.Equal("2/50", Text("_objSelectUnitText"));
		Assert.Equal("500", Text("_objGetGoldText"));

		Run("call CardSale.openConfirmation", "tap _popUp/_okButton");

		Assert.True(Shows("所持ゴールド : 25500"));
	}

	[Fact]
	public void PowerUpWithTwoMaterialsRaisesTheLevelAndSpendsTheGold()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "tap 強化合成/_button", "tap " + string.Format(Row2, 1), // card 1 (ミナ Lv.10)
			"tap " + string.Format(Material, 1) + "#2", "tap " + string.Format(Material, 2) + "#2", // card 7 (リオ Lv.5, 80 exp a level) and card 6 (サキ Lv.10, 50)
			"call CardCompositionMaterialScene.openConfirmation", "tap _popup/_okButton");

		Assert.Equal(SceneManager.Scenes.CardCompositionResult, SceneManager.Instance._currentScene);
		Assert.Equal("11", Text("_levelText")); // 2700 + 400 + 500 exp
		Assert.Equal("23,000", Text("_objMoney")); // level 10 × 100 a material
	}

	[Fact]
	public void LimitBreakWithTheSameCardRaisesTheMaxLevel()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "tap 限界突破/_button", "tap " + string.Format(Row2, 0), // card 1
			"tap " + string.Format(Material, 0), // card 8, the same card and the only one offered
			"call CardCompositionMaterialScene.openConfirmation", "tap _popup/_okButton");

		Assert.Equal("10 / <color=#014BC7FF>70</color>", Text("_levelMaxLevel")); // SR: 60, 70 after one break
	}

	[Fact]
	public void GearPowerUpWithTwoGearRaisesItsLevelSpendsTheGoldAndUsesThemUp()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "call Card.equipmentButtonPush", "tap 強化合成/_button", "tap itemPrefab(Clone)/_parentList0/_prefab(Clone)/button", // 木の剣 Lv.1
			"tap " + string.Format(Material, 1), "tap " + string.Format(Material, 2), // 革の盾 Lv.1 (20 exp) and 木の剣 Lv.2 (20 × 2, half again for the element)
			"call CardCompositionMaterialScene.openConfirmation", "tap _popup/_okButton");
		Assert.Equal("木の剣", Text("_nameText"));
		Assert.Equal("2", Text("_levelText")); // 80 exp
		Assert.Equal("24,800", Text("_objMoney")); // level 1 × 100 a material

		Run("tap _okButton");

		Assert.Equal(new[] { "Lv.1", "Lv.3" }, MaterialLevels()); // of the four other gear, two are left
	}

	[Fact]
	public void GearLimitBreakWithTheSameGearRaisesItsMaxLevel()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "call Card.equipmentButtonPush", "tap 限界突破/_button", "tap itemPrefab(Clone)/_parentList4/_prefab(Clone)/button", // 木の剣 Lv.2
			"tap " + string.Format(Material, 0), "call CardCompositionMaterialScene.openConfirmation", "tap _popup/_okButton"); // another 木の剣

		Assert.Equal("<color=#014BC7FF>1</color><color=#F63699FF> (+1)</color> / 3", Text("_dearLimitBreakCount"));
		Assert.Equal("2 / <color=#014BC7FF>25</color>", Text("_levelMaxLevel")); // N: 20, 25 after one break
	}

	[Fact]
	public void GearAtItsLimitBreakCapIsNeitherABaseNorAMaterial()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "call Card.equipmentButtonPush", "tap 限界突破/_button", "tap itemPrefab(Clone)/_parentList0/_prefab(Clone)/button"); // 革の盾 Lv.3 at 3/3
		Assert.Equal(SceneManager.Scenes.CardComposition, SceneManager.Instance._currentScene);

		Run("tap itemPrefab(Clone)/_parentList1/_prefab(Clone)/button"); // the other 革の盾, at 0/3

		Assert.Empty(MaterialLevels()); // its only like is the one at the cap
	}

	[Fact]
	public void TheDetailOfAnEquippedGearNamesItsCardAndTheNextGearOnNoneShowsNoCard()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "call Card.equipmentButtonPush", "tap 装備/_button", "tap " + string.Format(Row2, 1), // card 1
			"tap itemPrefab(Clone)/_parentList0/_prefab(Clone)/button", "call Equipment.onClickEquippedButton", "tap _popup/_okButton", // 木の剣
			"tap _objBackButton/_objBackButton", "call Card.equipmentButtonPush", "tap グラシュ一覧/_button");

		Run("tap _equipmentThumbnailScrollView/content/itemPrefab(Clone)/_parentList0/_prefab(Clone)/button");

		Assert.Equal("ミナ", Text("_equippedCardName"));

		Run("tap _popUp/_closeButton", "tap _equipmentThumbnailScrollView/content/itemPrefab(Clone)/_parentList4/_prefab(Clone)/button"); // 革の盾

		Assert.Equal("", Text("_thumbnail/otherExpansionController/levelText")); // not ミナ's Lv.10
	}

	[Fact]
	public void EvolutionShowsWhatAnIneligibleCardLacksAndEvolvesAnEligibleOne()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "tap 覚醒/_button", "tap itemPrefab(Clone)/_parentList1/_prefab(Clone)/button"); // card 1
		Assert.Equal("(必要な限界突破数に達していません)", Text("_objNotReachLevel"));
		Assert.Equal("<color=#f63699>5</color><color=#666666>/10</color>", Text("_text"));

		Run("tap _objBackButton/_objBackButton", "tap 覚醒/_button", "tap itemPrefab(Clone)/_parentList0/_prefab(Clone)/button", // card 4
			"call CardEvolution.onClickConfirmation", "tap _objFooterButtons/OK");

		Assert.Equal(SceneManager.Scenes.CardEvolutionResult, SceneManager.Instance._currentScene);
		Assert.Equal("サキ・覚醒", Text("_nameText"));
	}

	[Fact]
	public void GearEvolutionReplacesTheGearAtNoExpAndUsesItsItemsButNotForGearShortOfLimitBreaks()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "call Card.equipmentButtonPush", "tap 進化/_button", "tap itemPrefab(Clone)/_parentList1/_prefab(Clone)/button", // 革の盾 at full limit break
			"call CardEvolution.onClickConfirmation", "tap _objFooterButtons/OK");
		Assert.Equal(SceneManager.Scenes.CardEvolutionResult, SceneManager.Instance._currentScene);
		Assert.Equal("革の盾・改", Text("_nameText"));

		Run("tap _okButton", "tap itemPrefab(Clone)/_parentList0/_prefab(Clone)/button"); // 木の剣, the one left in the list

		Assert.Equal("(必要な限界突破数に達していません)", Text("_objNotReachLevel"));
		Assert.Equal("<color=#666666>3/1</color>", Text("_itemThumbnailList0/_text")); // two of the five 強化石 used

		Run("tap _objBackButton/_objBackButton", "call Card.equipmentButtonPush", "tap 強化合成/_button", "tap itemPrefab(Clone)/_parentList4/_prefab(Clone)/button", // 革の盾・改
			"tap " + string.Format(Material, 0), "call CardCompositionMaterialScene.openConfirmation", "tap _popup/_okButton"); // 木の剣 Lv.1 (20 exp)
		Assert.Equal("革の盾・改", Text("_nameText"));
		Assert.Equal("1", Text("_levelText")); // 20 exp from none, not from 革の盾's 200
	}

	[Fact]
	public void ALimitBreakItemBreaksACardOfItsKindAndIsUsed()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "tap 限界突破/_button", "tap _changeItemList", "call ItemExecutionButtonView.clickEvent");
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<Text>().Count(t => PathOf(t.transform).StartsWith("CardComposition/_thumbnailScrollView") && t.name == "levelText")); // the Fighter SR cards 1 and 8

		Run("tap itemPrefab(Clone)/_parentList0/_prefab(Clone)/button", "tap _popup/_okButton"); // card 1
		Assert.Equal("<color=#014BC7FF>1</color><color=#F63699FF> (+1)</color> / 3", Text("_dearLimitBreakCount"));

		Run("tap _okButton");

		Assert.Equal("<color='#F63699'>   1</color>枚", Text("_textPlayerNum"));
	}

	[Fact]
	public void EquippingGearConfirmsItsBonusAndCostAndSavesTheSetting()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "call Card.equipmentButtonPush", "tap 装備/_button", "tap " + string.Format(Row2, 1), // card 1
			"tap itemPrefab(Clone)/_parentList0/_prefab(Clone)/button"); // 木の剣
		Assert.Equal("<color=fuchsia> (+10)</color>", Text("_textAddAttack"));
		Assert.Equal("8", Text("_textCost"));

		Run("call Equipment.onClickEquippedButton", "tap _popup/_okButton", "tap " + string.Format(Row2, 1), "tap itemPrefab(Clone)/_parentList0/_prefab(Clone)/button");

		Assert.Equal("装備を外す", Text("_equippedButtonText"));
	}

	[Fact]
	public void TheEquipScreensBackOnASecondVisitGoesToTheCardMenu()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "call Card.equipmentButtonPush", "tap 装備/_button", "tap " + string.Format(Row2, 1),
			"tap itemPrefab(Clone)/_parentList0/_prefab(Clone)/button", "call Equipment.onClickEquippedButton", "tap _popup/_okButton", "tap " + string.Format(Row2, 1));

		Run("tap _objBackButton/_objBackButton");

		Assert.Equal(SceneManager.Scenes.Card, SceneManager.Instance._currentScene);
	}

	[Fact]
	public void TeamFormationSwitchesTeamsSetsTheMainTeamAndSavesTheDefenseOrderOnLeaving()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "tap チーム編成/_button", "tap _tabButton1", "tap _mainteamDecideButtonEx");
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Torrenia.Fc.CardDeck.DeckView>()); // team A's panel went with its way out
		Assert.Equal("チームB", Text("_teamNameText"));
		Assert.Equal("メイン設定中", Text("_mainteamDecideText"));

		// team B is cards 2, 4, 1, 3, 5: the first and the last swap their orders
		Run("tap _objFooterButtons/閉じる", "tap _changeDefenseOrderButton", "tap _thumbnailList0/_thumbnailRoot/_thumbnailPrefab(Clone)/button",
			"tap _thumbnailList4/_thumbnailRoot/_thumbnailPrefab(Clone)/button", "tap _decisionButton", "tap _objBackButton/_objBackButton",
			"tap チーム編成/_button", "tap _changeDefenseOrderButton");

		Assert.Equal("チームB", Text("_teamNameText"));
		Assert.Equal(new[] { "Lv.1", "Lv.1", "Lv.10", "Lv.1", "Lv.5" }, Enumerable.Range(0, 5)
			.Select(i => UnityEngine.GameObject.Find("CardDeckDefenseOrder/_deck/_thumbnailList" + i + "/_thumbnailRoot/_thumbnailPrefab(Clone)/otherExpansionController/levelText").GetComponent<Text>().text));
	}

	[Fact]
	public void AutoEditPutsTheStrongestCardsInTheTeam()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "tap チーム編成/_button", "tap _autoEditButton", "tap _objFooterButtons/OK");

		Assert.Equal("32 / 50", Text("_costNumText")); // cards 1, 6, 2, 7 and 8 instead of 28's 1-5
	}

	// ---- the rules ----

	[Fact]
	public void TeamTotalsAddTheGearsStatsButNotACost()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "call Card.equipmentButtonPush", "tap 装備/_button", "tap " + string.Format(Row2, 1),
			"tap itemPrefab(Clone)/_parentList0/_prefab(Clone)/button", "call Equipment.onClickEquippedButton", "tap _popup/_okButton");

		Run("tap _objBackButton/_objBackButton", "call Card.cardButtonPush", "tap チーム編成/_button");

		Assert.Equal("615", Text("_attackNumText")); // 605 + the gear's 10
		Assert.Equal("28 / 50", Text("_costNumText"));
	}

	[Fact]
	public void GearPowerUpOffersTheOtherGearAndNotTheCards()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "call Card.equipmentButtonPush", "tap 強化合成/_button", "tap itemPrefab(Clone)/_parentList0/_prefab(Clone)/button"); // 木の剣 Lv.1

		Assert.Equal(new[] { "Lv.1", "Lv.1", "Lv.2", "Lv.3" }, MaterialLevels()); // gear 13, 14, 15, 12; the cards would be seven
	}

	[Fact]
	public void PowerUpTakesNoCardInATeam()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneCard", "tap 強化合成/_button", "tap " + string.Format(Row2, 1), // card 1
			"tap " + string.Format(Material, 0) + "#2", "tap " + string.Format(Material, 1) + "#2", // card 2 (リオ Lv.5, in the teams) and card 7
			"call CardCompositionMaterialScene.openConfirmation", "tap _popup/_okButton");

		Assert.Equal("24,000", Text("_objMoney")); // one material's 1000
	}

	[Theory]
	[InlineData(10, 0, 20)] // N
	[InlineData(20, 3, 60)] // R at full limit break
	[InlineData(30, 1, 70)] // SR after one break
	[InlineData(50, 3, 120)] // UR at full limit break
	[InlineData(3, 0, 1)] // not a rarity CardRarity names
	public void MaxLevelComesFromRarityAndLimitBreaks(int rarity, int limitBreaks, int maxLevel)
	{
		Assert.Equal(maxLevel, CardLevel.getCardMaxLevel(rarity, limitBreaks));
		Assert.Equal(maxLevel, Torrenia.Fc.Card.LevelInfo.getCardMaxLevel(rarity, limitBreaks));
	}

	[Fact]
	public void EveryRarityHasAMaxLevelAtTheLimitBreakCountDefsAllowsAndARisingCount()
	{
		foreach (int rarity in Enum.GetValues(typeof(CardRarity)))
		{
			Assert.True(CardLevel.getCardMaxLevel(rarity, Defs.CARD_LIMITBREAK_MAX_COUNT) > 1);
			Assert.True(Defs.cardRisingMaxCountEachRarity.ContainsKey(rarity));
		}
	}

	[Theory]
	[InlineData(new[] { 0 }, new[] { 0 }, new[] { 0 }, 10, true)] // any card
	[InlineData(new[] { 101 }, new[] { 0 }, new[] { 0 }, 10, true)] // card 101 named
	[InlineData(new[] { 102 }, new[] { 2 }, new[] { 2 }, 10, false)] // another card, character and element only
	[InlineData(new[] { 102 }, new[] { 2 }, new[] { 1 }, 10, true)] // its element
	[InlineData(new[] { 0 }, new[] { 0 }, new[] { 0 }, 40, false)] // rarity above the card's 30
	public void GearIsAvailableToACardAsItsRarityAndRestrictionListsSay(int[] cardIds, int[] characterIds, int[] elements, int rarity, bool available)
	{
		BootToHomeAsTheServerUser();
		EquipmentMasterData[] kept = { EquipmentMaster.GetMasterByEquipmentId(201), EquipmentMaster.GetMasterByEquipmentId(202) };
		try
		{
			EquipmentMaster.SetMaster(new[] { new EquipmentMasterData(new EquipmentMasterData.Response
			{
				equipment_id = 201, name = "木の剣", element = 1, rarity = rarity, attack_trend = 1, defense_trend = 1, speed_trend = 1, technique_trend = 1, evade_trend = 1,
				available_card_id = cardIds, available_character_id = characterIds, available_character_element = elements,
			}) });
			var card = new ThumbnailBaseInfo();
			card.setUserCardInformation(new Dictionary<string, object> { { "user_card_id", 1L }, { "card_id", 101L }, { "level", 10L } });
			var result = new ApiResult();
			typeof(ApiResult).GetProperty("_data").SetValue(result, new Dictionary<string, object> { { "user_equipment_list", new List<object> {
				new Dictionary<string, object> { { "user_equipment_id", 11L }, { "equipment_id", 201L }, { "level", 1L } } } } });
			var model = new Torrenia.Fc.Equipment.EquipmentModel(card);

			IEnumerator fetch = model.FetchThumbnailInfos(result, card);
			while (fetch.MoveNext()) { }

			Assert.Equal(!available, model.GetThumbnailListInfos()[0]._getInfoList[0]._Equipment._EquipmentVariableData._noAvailable);
		}
		finally
		{
			EquipmentMaster.SetMaster(kept.Where(m => m != null).ToArray());
		}
	}
}
