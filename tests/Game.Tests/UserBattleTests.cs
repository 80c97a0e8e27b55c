using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The user battle from Home's menu, against the server stand-in: the top and its popups, the choice of opponent,
// supporter and team, the battle played round by round and by skip to the result and the rank result; and the rules
// they rest on: the BP check, a round's score and the rank change.
public class UserBattleTests : PlayerTests
{
	static string[] Texts(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.name == name && t.enabled).Select(t => t.text).ToArray();
	}

	new static string Text(string name)
	{
		return Texts(name).Single();
	}

	// From Home to the deck choice: the second opponent (サキ使い), the first supporter, team C.
	static void ChooseOpponentSupporterAndTeam()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneUserBattle", "tap _objChangeSceneButton", "tap _button#2", "tap OK", "tap _button", "tap _tabList2");
	}

	// The battle's points so far (rounds won), as the battle scenes keep the model.
	static int[] VictoryPoints()
	{
		var model = (Dictionary<string, object>)Cache.getInstance().get("UserBattleAnimModel"); // DefsCache.UserBattleAnim.USER_BATTLE_MODEL
		return new[] { JsonObject.GetIntegerForKey(model, DefsJsonKey.UserBattle.UserBattleModel.PLAYER_VICTORY_POINT),
			JsonObject.GetIntegerForKey(model, DefsJsonKey.UserBattle.UserBattleModel.ENEMY_VICTORY_POINT) };
	}

	// The result window, then the rank result with its points counted up or down.
	static void ThroughTheResultToTheRankResult()
	{
		Run("tap _button", "call BattleResultWindow.changeScene", "call BattleResultWindow.changeScene", "wait 100");
		Assert.Equal(SceneManager.Scenes.UserBattleRankResult, SceneManager.Instance._currentScene);
	}

	[Fact]
	public void TheTopShowsRankRankingHistoryRewardsAndRules()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneUserBattle", "call UserBattle.openPopupRanking", "call UserBattle.openPopupHistory",
			"call UserBattle.openPopupReward", "call UserBattle.openPupupRankDetail", "call UserBattle.openPopupRule");

		Assert.Equal("190pt", Text("BattlePoint"));
		Assert.Equal("200pt達成報酬", Text("NeedRankPointText"));
		Assert.Equal(new[] { "1位", "2位", "3位", "8位" }, Texts("rankNumber"));
		Assert.Contains("サンプル", Texts("userName"));
		Assert.Equal("(+10pt)", Text("point"));
		Assert.Contains("1位〜10位", Texts("rankingRangeText"));
		Assert.Contains("200", Texts("needPoint"));
		Assert.Equal("他のユーザーと対戦してランクptを集めよう。", Text("bodyText"));
	}

	[Fact]
	public void TheChosenOpponentSupporterAndTeamMeetInTheBattle()
	{
		ChooseOpponentSupporterAndTeam();
		Run("call BattleSelectDeck.onClickBattleStart");
		Assert.Equal("サキ使い", Text("_enemyNameText"));

		Run("call UserBattleStartCutInManager.onTapButton");
		Assert.Equal(SceneManager.Scenes.UserBattleAnimTop2, SceneManager.Instance._currentScene);
		Func<string, string[]> levels = side => Enumerable.Range(0, 5).Select(i => UnityEngine.Object.FindObjectsOfType<Text>()
			.Single(t => t.name == "levelText" && t.transform.parent.parent.name == side + i).text).ToArray();
		Assert.Equal(new[] { "Lv.10", "Lv.1", "Lv.1", "Lv.5", "Lv.1" }, levels("_playerCardList")); // team C
		Assert.Equal(new[] { "Lv.12", "Lv.10", "Lv.11", "Lv.9", "Lv.8" }, levels("_enemyCardList"));
		Run("tap _supportButton");
		Assert.Contains("ミナ", Texts("_name").Concat(Texts("_cardName")).Concat(Texts("_supportName")));
	}

	// The top lets the battle start only with the BP its data asks (use_bp 1); below it, the BP item popup opens, from which
	// the paid currency is offered.
	[Theory]
	[InlineData(0, SceneManager.Scenes.UserBattle, true)]
	[InlineData(1, SceneManager.Scenes.UserBattleSelectOpponent, false)]
	public void TheBattleStartsOnlyWithTheBPItAsks(int bp, SceneManager.Scenes next, bool popup)
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneUserBattle");
		SceneManager.Instance._BattlePoint = bp;
		Run("tap _objChangeSceneButton");

		Assert.Equal(next, SceneManager.Instance._currentScene);
		Assert.Equal(popup, Shows("BP回復"));
		if (popup)
		{
			// the paid-currency confirmation, its view made as its siblings'
			Run("tap _diaButton");
			Assert.True(Shows("アイテム使用確認"));
		}
	}

	// The opponents' list checks the BP again: without, the BP item popup opens, and closing it goes Home.
	[Fact]
	public void TheOpponentsWithoutBPOfferTheItemsAndGoHome()
	{
		BootToHomeAsTheServerUser();
		SceneManager.Instance._BattlePoint = 0;
		SceneManager.Instance.pushScene(SceneManager.Scenes.UserBattleSelectOpponent);
		Program.Settle();
		Assert.True(Shows("BP回復"));
		Run("tap 閉じる");
		Assert.Equal(SceneManager.Scenes.Home, SceneManager.Instance._currentScene);
	}

	[Fact]
	public void ARoundPlayedByCardAndStrategyScoresByItsClipsAndTheBattleEndsInTheRankResult()
	{
		ChooseOpponentSupporterAndTeam();
		Run("call BattleSelectDeck.onClickBattleStart", "call UserBattleStartCutInManager.onTapButton");
		int round = 0;
		for (; SceneManager.Instance._currentScene != SceneManager.Scenes.UserBattleAnimResult; round++)
		{
			// the round runs to its strategy choice, and after it to its result (the button that goes on shown)
			Run("tap _playerCardList" + round + "/button", "tap _decisionButton");
			Assert.True(EngineLoop.RunUntil(() => Texts("_supportCountText").Any(t => t.Length > 0), 3000));
			Run("tap _selectBuoyTouchButton");
			Assert.True(EngineLoop.RunUntil(() => GameObject.Find("_screenButton"), 3000));
			var board = new[] { int.Parse(Text("_playerPointText")), int.Parse(Text("_enemyPointText")) };
			// three buoys, each a point to one side, so a round never ends 00–00
			Assert.True(board.Sum() >= 3);
			Run("tap _screenButton", "wait 10");
		}
		int[] won = VictoryPoints();
		// first to three wins, else five rounds (a drawn round is no side's win)
		Assert.True(won.Max() == 3 || round == 5);

		ThroughTheResultToTheRankResult();
		Assert.Equal(190 + 5 * (won[0] - won[1]) + "pt", Text("_rankPointText"));
	}

	[Fact]
	public void ASkippedBattleReportsItsRoundsAndEndsInTheRankResult()
	{
		ChooseOpponentSupporterAndTeam();
		Run("call BattleSelectDeck.onClickBattleStart", "call UserBattleStartCutInManager.onClickSkip", "tap OK");
		Assert.Equal(SceneManager.Scenes.UserBattleAnimResult, SceneManager.Instance._currentScene);
		int[] won = VictoryPoints();

		ThroughTheResultToTheRankResult();
		Assert.Equal(190 + 5 * (won[0] - won[1]) + "pt", Text("_rankPointText"));
		Run("tap _screanButton", "call UserBattle.openPopupHistory");
		Assert.Equal(SceneManager.Scenes.UserBattle, SceneManager.Instance._currentScene);
		Assert.Equal("サキ使い", Texts("userName").First());
	}

	// A battle left in its second round (the player quit) is offered again in the phone's next run (中断試合): OK sends the
	// saved play data's URL to the same server and the battle goes on from that round to the rank result.
	[Fact]
	public void ABattleLeftInItsSecondRoundGoesOnInTheNextRun()
	{
		Func<int, string[]> round = card => new[] { "tap _playerCardList" + card + "/button", "tap _decisionButton", "wait 600", "tap _selectBuoyTouchButton", "wait 600", "tap _screenButton", "wait 10" };
		ChooseOpponentSupporterAndTeam();
		Run("call BattleSelectDeck.onClickBattleStart", "call UserBattleStartCutInManager.onTapButton");
		Run(round(0));

		StartAgain();
		Run("call Title.changeScene");
		Assert.True(Shows("中断試合"));
		Run("tap OK");
		Assert.Equal("サキ使い", Text("_enemyNameText"));
		Run("call UserBattleStartCutInManager.onTapButton");
		for (int card = 1; SceneManager.Instance._currentScene != SceneManager.Scenes.UserBattleAnimResult && card < 5; card++)
			Run(round(card));
		int[] won = VictoryPoints();

		ThroughTheResultToTheRankResult();
		Assert.Equal(190 + 5 * (won[0] - won[1]) + "pt", Text("_rankPointText"));
	}

	// A result left unseen (the player quit on the battle's result) is offered in the next run (中断結果); cancelled, never again.
	[Fact]
	public void ABattleResultCancelledInTheNextRunIsNotOfferedAgain()
	{
		ChooseOpponentSupporterAndTeam();
		Run("call BattleSelectDeck.onClickBattleStart", "call UserBattleStartCutInManager.onClickSkip", "tap OK");

		StartAgain();
		Run("call Title.changeScene");
		Assert.True(Shows("中断結果"));
		Run("tap " + DefsStr.PopupButtonText.CANCEL);
		StartAgain();
		Run("call Title.changeScene");
		Assert.False(Shows("中断結果"));
	}

	// A round's result from its points, seen from each side.
	[Theory]
	[InlineData(3, 1, UserBattleAnimCardModel.VictoryState.WIN, UserBattleAnimCardModel.VictoryState.LOSE)]
	[InlineData(1, 3, UserBattleAnimCardModel.VictoryState.LOSE, UserBattleAnimCardModel.VictoryState.WIN)]
	[InlineData(2, 2, UserBattleAnimCardModel.VictoryState.DRAW, UserBattleAnimCardModel.VictoryState.DRAW)]
	public void ARoundIsWonByTheMorePoints(int player, int enemy, UserBattleAnimCardModel.VictoryState user, UserBattleAnimCardModel.VictoryState opponent)
	{
		var round = new UserBattleFlyingCircusModel { _playerPoint = player, _enemyPoint = enemy };
		Assert.Equal(user, UserBattleAnimBattle.getBattleState(round, UserBattleFlyingCircusModel.PlayerType.USER));
		Assert.Equal(opponent, UserBattleAnimBattle.getBattleState(round, UserBattleFlyingCircusModel.PlayerType.ENEMY));
	}

	// A unit skill of one action at game start, 10 at level 1 to 30 at its top level, for the cards of element 3 (サキ) its
	// direction names.
	static UserBattleSkillModel Skill(int levelMax, int direction)
	{
		var skill = new UserBattleSkillModel();
		skill.DeSerialize((Dictionary<string, object>)MiniJSON.Json.Deserialize("{\"skill_type\":\"UNIT\",\"level_max\":" + levelMax +
			",\"skill_action_master\":[{\"calculate_list\":[{\"action_type\":1,\"element\":3,\"direction\":" + direction +
			",\"calculate_min_value\":10,\"calculate_max_value\":30,\"calculate_min_rate\":100,\"calculate_max_rate\":100}]}]}"));
		return skill;
	}

	[Fact]
	public void ASkillOfOneLevelGivesItsMinimumValue()
	{
		UserBattleSkillModel skill = Skill(1, 10);
		UserBattleSkillActionModel action = skill._skillActionMasterList[0];
		Assert.Equal(10f, action.SerializeEffect(action.getSkillCalculateModel(1, 1), skill, 1)[DefsJsonKey.Skill.SkillAction.CALCULATE_VALUE]);
	}

	// The enemy leader's skill for the other cards of its side (direction 12) passes itself over, as the player's does: of
	// サキ使い's team only the other サキ takes it.
	[Fact]
	public void AnEnemySkillForTheOtherCardsOfItsSidePassesItselfOver()
	{
		ChooseOpponentSupporterAndTeam();
		Run("call BattleSelectDeck.onClickBattleStart");
		var json = (Dictionary<string, object>)MiniJSON.Json.Deserialize(PlayerPrefs.GetString(Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL.ToString()));
		var battle = new UserBattleAnimModel();
		battle.DeSerialize(json);
		battle.setUserBattleAnimCardModel(json);
		var manager = new UserBattleSkillManager();
		manager.setModel(battle);
		manager.executeSkill(UserBattleSkillManager.PractitionerType.Opponent, battle._GetPlayerLeaderCardModel, battle._GetEnemyLeaderCardModel,
			DefsSkill.ExecuteTimingType.GameStart, Skill(10, 12));
		Assert.Equal(new[] { 0, 0, 0, 1, 0 }, battle._enemyCardModelList.Select(c => c._activeSkill.Serialize().Count));
		Assert.All(battle._playerCardModelList, c => Assert.Empty(c._activeSkill.Serialize()));
	}

	// The rank result counts the points from before to after; crossing the next rank's points raises the rank (its badge
	// the rank's slot), falling below the rank's own lowers it, and the next rank's points follow; the change's cut-in hides at its end.
	[Theory]
	[InlineData(190, 200, 15, 300, 2, 3, "205pt", "300pt")]
	[InlineData(105, 200, -10, 100, 2, 1, "95pt", "100pt")]
	[InlineData(120, 200, 5, 200, 2, 2, "125pt", "200pt")]
	public void TheRankChangesWhereThePointsCrossItsBounds(int before, int need, int add, int afterNeed, int rank, int afterRank, string points, string next)
	{
		BootToHomeAsTheServerUser();
		Cache.getInstance().set("userBattleRankResultData", // DefsCache.UserBattle.USER_BATTLE_RANK_RESULT
			JsonReader.Deserialize<UserBattleRankResultModel>(
			"{\"before_rank_pt\":" + before + ",\"before_need_pt\":" + need + ",\"add_rank_pt\":" + add + ",\"after_need_pt\":" + afterNeed +
			",\"before_rank\":" + rank + ",\"after_rank\":" + afterRank + ",\"card_img_path\":\"\"}"));
		SceneManager.Instance.pushScene(SceneManager.Scenes.UserBattleRankResult);
		Run("wait 200");

		Assert.Equal(points, Text("_rankPointText"));
		Assert.Equal(next, Text("_rankNextPointText"));
		Assert.Equal("spriteList" + (afterRank - 1), UnityEngine.Object.FindObjectOfType<UserRankView>().GetComponentInChildren<Image>().sprite.name);
		Assert.Null(GameObject.Find("_rankUpAnimator"));
	}
}
