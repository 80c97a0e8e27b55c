using System;
using System.Linq;
using UnityEngine.UI;
using Xunit;

// Quests, stage bosses and raids from Home, as the server data's user, by the player's taps: the quest list's tabs, a
// stage step by step and whole, its stage boss, a raid boss a step brings, their results, the raid history and log, and
// the no-stamina popups. Stage 1-2 clears into its boss (450 hp); a step of stage 2-1 (25 stamina of the user's 40)
// brings a raid boss (900 hp); the user's team hits for 480.
public class QuestTests : PlayerTests
{
	public QuestTests()
	{
		BootToHomeAsTheServerUser();
	}

	static string[] Texts(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.name == name && t.gameObject.activeInHierarchy).Select(t => t.text).ToArray();
	}

	static SceneManager.Scenes Scene => SceneManager.Instance._currentScene;

	const string Chapter = "_questScrollView/content/itemPrefab(Clone)/_button", Stage = "_sectionScrollView/content/itemPrefab(Clone)/_button";

	// stage 2-1's first step brings the raid boss; its panel is the one the clip's event shows
	static void MeetTheRaidBoss()
	{
		Run("tap _objQuestButton", "tap " + Chapter + "#2", "tap " + Stage, "tap _production1Button", "wait 60", "call RaidBossManager.setActiveRaidBossAlternative");
	}

	static void Fight(string attack)
	{
		Run("tap " + attack, "wait 300", "tap touchJudgement", "tap touchMoveScene");
	}

	[Fact]
	public void QuestIsChosenOnEveryTabAfterTheRivalTab()
	{
		Run("tap _objQuestButton", "tap _rivalButton");
		Assert.Equal(new[] { "救援要請" }, Texts("_objTitleName"));

		Run("tap _specialQuestButton", "tap _eventChapterScrollView/content/itemPrefab(Clone)/_button");
		Assert.Contains("週末クエスト", Texts("_objQuestName"));

		Run("tap _normalQuestButton", "tap " + Chapter);
		Assert.Equal(new[] { "街道", "森の入口" }, Texts("_QuestName"));
	}

	[Fact]
	public void StageIsPlayedStepByStepThenWholeToItsBoss()
	{
		Run("tap _objQuestButton", "tap " + Chapter, "tap " + Stage, "tap _production1Button", "wait 100");
		Assert.Equal("50/100", Texts("_degreeText").Single());
		Assert.Equal("35/60", Texts("_staminaText").Single());

		Run("tap _production2Button", "wait 100");
		Assert.True(Shows("次のクエストへ"));

		Run("tap 次のクエストへ", "tap _productionFullButton", "wait 300");
		Assert.Equal("18/60", Texts("_objStaminaValue").Single()); // the quest's header hides at the clear (QuestAnim.cs:786); the menu's header reads the user's
		Assert.Equal(new[] { "森の主" }, Texts("_stageBossName"));
		Assert.Equal(new[] { "450" }, Texts("_hpText"));
	}

	// A stage play stopped while its step loads (QuestAnim keeps the play data's URL until the result) is offered again in
	// the phone's next run (中断クエスト): OK resumes it in QuestAnim, whose header reads the stamina held before the step.
	[Fact]
	public void AStagePlayStoppedWhileItsStepLoadsGoesOnInTheNextRunWithItsStamina()
	{
		Run("tap _objQuestButton", "tap " + Chapter, "tap " + Stage);
		Program.Command("tap _production1Button", Console.Out);
		for (int frame = 0; frame < 5000 && !UnityEngine.PlayerPrefs.HasKey(Defs.PLAYER_PREFS_KEY.USER_QUEST_ANIM_USER_QUEST_ID.ToString()); frame++)
			Program.Settle(1);

		StartAgain();
		Run("call Title.changeScene");
		Assert.True(Shows("中断クエスト"));
		Run("tap OK");
		Assert.Equal("40/60", Texts("_staminaText").Single());
	}

	[Fact]
	public void StageBossFallsToTheTeamAndQuestResultShowsTheReward()
	{
		Run("tap _objQuestButton", "tap " + Chapter, "tap " + Stage + "#2", "tap _productionFullButton", "wait 300", "call StageBossManager.changeScene", "wait 300", "tap touchJudgement", "tap touchMoveScene");
		Assert.Equal(SceneManager.Scenes.QuestResult, Scene);
		Assert.Equal(new[] { "50" }, Texts("_getExp"));
		Assert.Equal(new[] { "500" }, Texts("_gold"));

		Run("tap _okButton", "tap _okButton", "tap " + Chapter, "tap " + Stage + "#2");
		Assert.Equal(SceneManager.Scenes.QuestAnim, Scene);
		Assert.DoesNotContain("森の主", Texts("_stageBossName"));
	}

	[Fact]
	public void RaidBossFoundOnAStepFallsToTheSecondAttackAndRaidResultShowsIt()
	{
		MeetTheRaidBoss();
		Assert.Equal(new[] { "900/900" }, Texts("hpText"));

		Fight("firstAttackButton");
		Assert.Equal(SceneManager.Scenes.QuestAnim, Scene);
		Assert.Equal(new[] { "420/900" }, Texts("hpText"));

		Fight("secondAttackButton");
		Assert.Equal(SceneManager.Scenes.RaidResult, Scene);
		Assert.Equal(new[] { "霧の魔獣" }, Texts("_rival"));
		Assert.Equal(new[] { "サンプル", "サンプル", "サンプル", "サンプル" }, Texts("_name"));
	}

	[Fact]
	public void RaidHistoryListsTheRaidAndItsLogTheAttacks()
	{
		MeetTheRaidBoss();
		Fight("firstAttackButton");
		Run("tap questListButton", "tap _changeRivalHistry");
		Assert.Equal(new[] { "討伐中" }, Texts("_objResultMessage"));

		Run("call CreateRivalHistoryNode.clickEvent");
		Assert.Equal(SceneManager.Scenes.TacticalSituation, Scene);
		Assert.Equal(new[] { "霧の魔獣に480のダメージ" }, Texts("_log_message"));
	}

	[Fact]
	public void RaidHistoryReopensOnTheHistoryTabTappedAgain()
	{
		MeetTheRaidBoss();
		Fight("firstAttackButton");
		Run("tap questListButton", "tap _changeRivalHistry", "call RivalHistory.battleHistoryListButoon", "call CreateRivalHistoryNode.clickEvent", "call SceneManager.pushSceneByBackScene");
		Assert.Equal(SceneManager.Scenes.RivalHistory, Scene);
		Assert.Equal(new[] { "討伐中" }, Texts("_objResultMessage"));
	}

	[Fact]
	public void NoStaminaOpensTheRecoveryPopupInsteadOfThePlay()
	{
		MeetTheRaidBoss();
		Run("tap questContinueButton");
		Assert.True(Shows("スタミナを回復しますか？"));

		Run("tap 閉じる", "tap " + Chapter + "#2", "tap " + Stage);
		Assert.Equal(SceneManager.Scenes.Quest, Scene);
		Assert.True(Shows("スタミナを回復しますか？"));
	}

	// the stage goes on while the user holds its stamina (2-1 takes 25), else the popup opens
	[Theory]
	[InlineData(25, SceneManager.Scenes.QuestAnim)]
	[InlineData(24, SceneManager.Scenes.Quest)]
	public void StageNeedsItsStamina(int stamina, SceneManager.Scenes next)
	{
		Run("tap _objQuestButton", "tap " + Chapter + "#2");
		SceneManager.Instance._ActionPoint = stamina;
		Run("tap " + Stage);
		Assert.Equal(next, Scene);
		Assert.Equal(next == SceneManager.Scenes.Quest, Shows("スタミナを回復しますか？"));
	}

	// the raid's time left counts down with the frames, on the quest screen and on the raid's panel
	[Theory]
	[InlineData("_limitTime")]
	[InlineData("endTimeText")]
	public void RaidCountdownRunsWithTheFrames(string text)
	{
		MeetTheRaidBoss();
		if (text == "_limitTime") Run("tap questListButton");
		TimeSpan before = TimeSpan.Parse(Texts(text).Single());
		Program.Command("wait 90", Console.Out);
		double passed = (before - TimeSpan.Parse(Texts(text).Single())).TotalSeconds;
		Assert.InRange(passed, 2, 3);
	}

	// the fight's boss as the server gives it: the stage boss whole, the raid boss with the damage it took before
	[Theory]
	[InlineData(false, 0, "森の主", "450/450")]
	[InlineData(true, 0, "霧の魔獣", "900/900")]
	[InlineData(true, 1, "霧の魔獣", "420/900")]
	public void FightShowsTheBossAsTheServerGivesIt(bool raid, int fights, string name, string hp)
	{
		if (raid)
		{
			MeetTheRaidBoss();
			if (fights > 0) Fight("firstAttackButton");
			Run("tap " + (fights > 0 ? "secondAttackButton" : "firstAttackButton"));
		}
		else
			Run("tap _objQuestButton", "tap " + Chapter, "tap " + Stage + "#2", "tap _productionFullButton", "wait 300", "call StageBossManager.changeScene");
		Assert.Equal(SceneManager.Scenes.BossAnim, Scene);
		Assert.Equal(new[] { name }, Texts("enemyName"));
		Assert.Equal(new[] { hp }, Texts("enemyHp"));
	}

	// the global BossAnim, opened with a stage boss fight's result saved by an interrupted run, resumes from it
	[Fact]
	public void InterruptedStageBossFightResumesFromItsSavedResult()
	{
		new UnityEngine.GameObject("BossInfoPanel2").AddComponent<DalsaVio.BossInfoPanel2>();
		new UnityEngine.GameObject("BattleGUIMgr").AddComponent<DalsaVio.BattleGUIMgr>();
		new UnityEngine.GameObject("BossAnimMgr").AddComponent<BossAnimMgr>();
		var bossAnim = new UnityEngine.GameObject("BossAnim").AddComponent<BossAnim>();
		EncryptPlayerPrefs.setString(Defs.PLAYER_PREFS_KEY.USER_STAGE_BOSS_BATTLE_URL, Defs.SERVER + Api.Url.EXE_STAGE_BOSS_BATTLE);
		bossAnim.StartCoroutine(bossAnim.openScene());
		Program.Settle();
		Assert.True(bossAnim._isStageBoss);
	}
}
