using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torrenia.Fc;
using Torrenia.Fc.Test.Thumbnail;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The gacha (scene GachaDetail) for a signed-in player, as taps lead from Home: each kind's draw to its result and back
// to the list, the box and panel resets, the board game, the detail popup and the open list; and the rules they rest on.
// The server data's user holds 150 stones (120 free, 30 paid), 300 friend points and one ticket.
public class GachaTests : PlayerTests
{
	public GachaTests()
	{
		BootToHomeAsTheServerUser();
	}

	[Fact]
	public void RareDrawShowsItsCardAndTheListAfterItHasTheStonesTaken()
	{
		Run("call MainMenu.changeSceneGacha", "tap _rareGachaTab", "call GachaExecutionButtonView#1.clickEvent", "tap OK", "call GachaAnimation.onClickSkipButton");
		Assert.Equal(SceneManager.Scenes.GachaResult, SceneManager.Instance._currentScene);
		Assert.Equal("100", Text("_objPaidItems"));

		Run("tap _thumbnailPrefab(Clone)/button");
		Assert.Equal("ミナ", Text("_detailWindow/_statusView/_name"));

		Run("tap _objToGachaButton");
		Assert.Equal(SceneManager.Scenes.GachaDetail, SceneManager.Instance._currentScene);
		Assert.Equal("レアガチャ", Text("_titleText"));
		Assert.Equal("30個", Text("_useItemText"));
		Assert.Equal("70個", Text("_useItemText2"));
	}

	// a ten-draw's reveal: after the book, each drawn card's (or gear's) profile at its master's rarity, a touch each, then the result
	[Fact]
	public void TenDrawRevealsEachDrawnProfileInTurnBeforeTheResult()
	{
		Run("call MainMenu.changeSceneGacha", "tap _rareGachaTab", "call GachaExecutionButtonView#2.clickEvent", "tap OK", "call GachaAnimation.touch", "wait 10");
		var reveal = UnityEngine.Object.FindObjectOfType<GachaAnimation>();
		var profiles = new List<string>();
		for (int i = 0; i < 10; i++)
		{
			Assert.Equal(SceneManager.Scenes.GachaExecution, SceneManager.Instance._currentScene);
			string rarity = new[] { "N", "R", "SR", "SSR" }.First(r => reveal.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CharaProfileOpen_" + r));
			profiles.Add(rarity + (reveal.GetComponentsInChildren<Image>().First(image => image.name == "_equipImg").enabled ? " gear" : ""));
			Run("call GachaAnimation.touch", "wait 10");
		}
		Assert.Equal(new[] { "SR", "R", "N gear", "N", "SR", "R", "N gear", "N", "SR", "R" }, profiles); // 101, 102, gear 201, 103, ...
		Assert.Equal(SceneManager.Scenes.GachaResult, SceneManager.Instance._currentScene);
		Assert.Equal("50", Text("_objPaidItems"));
	}

	// friend points, tickets: a draw within what the user holds, then one beyond it tells which is short
	[Theory]
	[InlineData("_friendGachaTab", "300", "200", 2, "フレンドptが不足しています")]
	[InlineData("_ticketGachaTab", "1枚", "0枚", 1, "チケットが不足しています")]
	public void PointAndTicketDrawsTakeWhatTheyCostAndTellWhenItIsShort(string tab, string before, string after, int second, string shortMessage)
	{
		Run("call MainMenu.changeSceneGacha", "tap " + tab);
		Assert.Equal(before, Text("_useItemText2"));

		Run("call GachaExecutionButtonView#1.clickEvent", "tap OK", "call GachaAnimation.onClickSkipButton", "tap _objToGachaButton");
		Assert.Equal(after, Text("_useItemText2"));

		Run("call GachaExecutionButtonView#" + second + ".clickEvent");
		Assert.True(Shows(shortMessage));
	}

	[Fact]
	public void BoxDrawTakesOneFromTheBoxAndTheResetFillsItAgain()
	{
		Run("call MainMenu.changeSceneGacha"); // the event tab opens first, on the box
		Assert.Equal("残り 3/3", Text("_explanationText"));

		Run("call GachaExecutionButtonView#1.clickEvent", "tap OK", "call GachaAnimation.onClickSkipButton", "tap _objToGachaButton");
		Assert.Equal("残り 2/3", Text("_explanationText"));

		Run("call GachaExecutionButtonView#2.clickEvent", "tap OK");
		Assert.Equal("残り 3/3", Text("_explanationText"));
	}

	[Fact]
	public void PanelDrawsOpenThePanelsWithTheirBonusAndTheResetGoesOnToTheNextSheet()
	{
		Run("call MainMenu.changeSceneGacha", "tap _leftButton", "call GachaExecutionButtonView#1.clickEvent", "tap OK", "call GachaAnimation.onClickSkipButton", "tap _objToGachaButton");
		Assert.Equal(SceneManager.Scenes.PanelGachaAnim, SceneManager.Instance._currentScene);
		Assert.Equal("スタミナドリンク(中)×2を獲得しました", Text("_message"));

		Run("tap OK", "call GachaExecutionButtonView#1.clickEvent", "tap OK", "call GachaAnimation.onClickSkipButton", "tap _objToGachaButton");
		Assert.Equal("BPドリンク(中)を獲得しました", Text("_message"));

		Run("tap OK", "tap _panelResetButton", "tap OK");
		Assert.Equal("パネルガチャ", Text("_titleText"));
		Assert.Equal("シート 2/2", Text("_explanationText"));
	}

	[Fact]
	public void BoardDrawMovesOnTheBoardAndItShowsTheSquaresTheRewardGotAndTheNextOne()
	{
		Run("call MainMenu.changeSceneGacha", "tap _rightButton", "call GachaExecutionButtonView#1.clickEvent", "tap OK", "call GachaAnimation.onClickSkipButton", "tap _objToGachaButton");
		Assert.Equal(SceneManager.Scenes.BoardGameGachaAnim, SceneManager.Instance._currentScene);

		Run("tap slotStopButton", "tap touchNextButton", "tap touchBoardTopButton");

		Assert.Equal(SceneManager.Scenes.BoardGameGacha, SceneManager.Instance._currentScene);
		Assert.Equal("すごろくシート1", Text("sheetTitle"));
		Assert.Equal("2", Text("nextNum")); // on square 3 after a dice of 2, the card on square 5 is next
		Assert.True(Shows("3マス目") && Shows("スタミナドリンク(中)")); // the reward got on the way
		Assert.Equal(8, UnityEngine.Object.FindObjectsOfType<Torrenia.Fc.BoardGameGacha.CreateSquare>().Length);
	}

	// the marker on the board's last square (kept on the goal, where the server stand-in's draws start anew)
	[Fact]
	public void BoardWithTheMarkerOnTheGoalShowsItsSquaresAndTheMarkerFloating()
	{
		string stateFile = Path.Combine(Application.persistentDataPath, "server", "server-state.json");
		var state = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(stateFile));
		state["gacha"] = System.Text.Json.Nodes.JsonNode.Parse("{\"1000001\":{\"board_position\":9}}");
		File.WriteAllText(stateFile, state.ToJsonString());
		StartAgain();
		BootToHomeAsTheServerUser();

		Cache.getInstance().set("BoardGame_SUGOROKU_ID", 1); // DefsCache.BoardGame.SUGOROKU_ID, as a board draw sets it
		SceneManager.Instance.pushScene(SceneManager.Scenes.BoardGameGacha);
		Program.Settle();

		Assert.Equal(8, UnityEngine.Object.FindObjectsOfType<Torrenia.Fc.BoardGameGacha.CreateSquare>().Length);
		Assert.True(UnityEngine.Object.FindObjectOfType<CreateSdCharacter>().GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Float"));
	}

	[Fact]
	public void DetailPopupListsTheRatesAndTheCardsOfEachRarity()
	{
		Run("call MainMenu.changeSceneGacha", "tap _rareGachaTab", "tap _detailButton");

		string[] lines = UnityEngine.Object.FindObjectsOfType<CreatePopupGachaDetailTextView>().Select(v => v.GetComponentInChildren<Text>().text).ToArray();
		Assert.Equal(new[] { "ミナ", "ピックアップ中", "", "レア度別提供割合", "SSR 3%", "SR 12%", "R 85%", "", "出現選手・グラシュ一覧", "SSR(1種類)", "ミナ", "", "R(2種類)", "リオ", "サキ" }, lines);
	}

	[Fact]
	public void OpenListLeadsToTheGachaOfTheBannerTapped()
	{
		Run("call MainMenu.changeSceneGacha", "call GachaExecutionButtonView#1.clickEvent", "tap OK", "call GachaAnimation.onClickSkipButton", "call GachaResult.changeSceneGacha");
		Assert.Equal(SceneManager.Scenes.Gacha, SceneManager.Instance._currentScene);

		Run("call CreateGachaBannerButton#2.clickEvent");

		Assert.Equal(SceneManager.Scenes.GachaDetail, SceneManager.Instance._currentScene);
		Assert.Equal("フレンドガチャ", Text("_titleText"));
	}

	// GachaResult shows one thumbnail per drawn entry, of the kind its type letter names (any other letter is a card)
	[Fact]
	public void ResultShowsEachDrawnEntryAsTheKindItsTypeNames()
	{
		Run("call MainMenu.changeSceneGacha", "tap _rareGachaTab", "call GachaExecutionButtonView#1.clickEvent", "tap OK", "call GachaAnimation.onClickSkipButton");
		var result = (Dictionary<string, object>)Cache.getInstance().get("ApiResultData_GACHA_RESULT"); // DefsCache.ApiResultData.GACHA_RESULT
		result["card_list"] = new List<object>
		{
			new Dictionary<string, object> { { "type", "C" }, { "card_id", 102L }, { "new_flg", 0L } },
			new Dictionary<string, object> { { "type", "E" }, { "card_id", 201L }, { "new_flg", 0L } },
			new Dictionary<string, object> { { "type", "I" }, { "card_id", 6L }, { "new_flg", 0L } },
			new Dictionary<string, object> { { "type", "X" }, { "card_id", 103L }, { "new_flg", 0L } },
		};
		SceneManager.Instance.pushScene(SceneManager.Scenes.GachaDetail);
		Program.Settle();
		SceneManager.Instance.pushScene(SceneManager.Scenes.GachaResult);
		Program.Settle();

		var kinds = new List<ItemType>();
		foreach (Thumbnail thumbnail in UnityEngine.Object.FindObjectsOfType<Thumbnail>().Where(t => PathOf(t.transform).Contains("_thumbnailRoot")))
		{
			thumbnail.OnSetClickAction().Subscribe(info => kinds.Add(info._Type));
			thumbnail.GetComponentInChildren<Button>().onClick.Invoke();
		}
		Assert.Equal(new[] { ItemType.Card, ItemType.Equipment, ItemType.Item, ItemType.Card }, kinds);
		Assert.IsType<GachaResultGurashuModel>(GachaResultItemModel.CreatInstance("E"));
		Assert.IsType<GachaResultUnitModel>(GachaResultItemModel.CreatInstance("I"));
	}

	// the costs and labels a gacha shows: wallet paid/free stones, friend points, tickets; a paid-only draw counts paid stones
	[Theory]
	[InlineData("WALLET", false, "30個", "120個", 150)]
	[InlineData("WALLET", true, "30個", "120個", 30)]
	[InlineData("POINT", false, "フレンドpt", "300", 300)]
	[InlineData("TICKET", false, "ガチャチケット", "2枚", 2)]
	public void CostLabelsAndTheCountADrawIsCheckedAgainst(string category, bool paidOnly, string label1, string label2, int held)
	{
		var info = new GachaInfoModel();
		info.DeSerialize(new Dictionary<string, object> { { "gacha_category", category }, { "ticket_num", 2L } });
		var points = new GachaDetailListCategoryUserPointModel();
		points.DeSerialize(new Dictionary<string, object>
		{
			{ "view", new Dictionary<string, object> { { "WALLET", "150" }, { "POINT", "300" } } },
			{ "calc", new Dictionary<string, object> { { "WALLET_FREE", 120L }, { "WALLET_PAY", 30L }, { "POINT_POINT", 300L } } },
		});
		var common = new Torrenia.Fc.Gacha.Common();

		Assert.Equal(label1, common.getTextUseItemNum1(info, points));
		Assert.Equal(label2, common.getTextUseItemNum2(info, points));
		Assert.Equal(held, common.getUseNumByUserData(info, points, paidOnly));
	}

	// a step gacha's detail image shows as many steps as its step count, whatever ids its draws have
	[Fact]
	public void StepGachaImageCountIsItsStepCount()
	{
		var info = new GachaInfoModel();
		var draw = new Dictionary<string, object> { { "gacha_id", 102L } };
		info.DeSerialize(new Dictionary<string, object> { { "gacha_category", "WALLET" }, { "step_count", 3L }, { "step_up_flg", true }, { "detail_list", new Dictionary<string, object> { { "1", draw } } } });
		var image = new GachaDetailImageModel();
		image.DeSerialize(info);

		Assert.Equal(3, image._count);
	}

	// a draw button's price colour: paid-only pink, set orange, else blue (only wallet gachas change it); a box's reset button
	[Theory]
	[InlineData("WALLET", true, false, false, "<color='#ff5aaf'>50</color>", "")]
	[InlineData("WALLET", false, true, false, "<color='#ff8a01'>50</color>", "")]
	[InlineData("POINT", true, true, false, "<color='#009cff'>50</color>", "")]
	[InlineData("WALLET", false, false, true, "", "リセット")]
	public void DrawButtonPriceColourAndTheBoxResetTitle(string category, bool paidOnly, bool set, bool box, string name, string boxTitle)
	{
		var model = new GachaExecutionButtonModel(1, Enum.Parse<Torrenia.Fc.Constants.Gacha.Category>(category), Torrenia.Fc.Constants.Gacha.ExecutionButtonPosition.UpperLeft);
		var detail = new Dictionary<string, object> { { "gacha_btn_name", "50" }, { "is_wallet", paidOnly }, { "set_flg", set } };
		if (box) detail["box_reset_flg"] = true;
		model.DeSerialize(detail);

		Assert.Equal(name, model._gachaBtnName);
		Assert.Equal(boxTitle, model._gachaBtnBoxTitle);
	}
}
