using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Extensions;
using Torrenia.Fc.FlappyCircus;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Flappy Circus on the server stand-in's data, reached from the points event's button (its top from the PvP top's
// banner): the event top, a flight from the unit choice to the result, and the flight model's rules.
public class FlappyTests : PlayerTests
{
	static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
	}

	static void ToFlappyTop()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneUserBattle", "tap BannerClick", "tap _buttonList7/_button");
		Assert.Equal(SceneManager.Scenes.FlappyEventTop, SceneManager.Instance._currentScene);
	}

	// Starts a flight with the first unit; its model, in the how-to the first flight shows (no obstacles nor coins yet).
	static FlightTrainingModel Fly()
	{
		Run("tap startButton", "tap preparTrainingView/startButton");
		return Field<FlightTrainingModel>(UnityEngine.Object.FindObjectOfType<FlightTrainingScene>(), "model");
	}

	[Fact]
	public void EventTopShowsRankGapTicketsScheduleRankingAndRewards()
	{
		ToFlappyTop();
		Assert.True(Shows("4位"));
		Assert.True(Shows("300 pt"));
		Assert.True(Shows("3枚"));
		Assert.True(Shows("12/01 15:00～12/31 23:59"));

		Run("tap rankingButton");
		Assert.True(Shows("サンプル"));
		Run("tap rewardButton");
		Assert.True(Shows("ハイスコア 100pt"));
	}

	// The health grade is the cost band the card's cost falls in: ミナ's 8 lies below D+'s 10.
	[Fact]
	public void TheUnitsHealthGradeIsTheBandItsCostFallsIn()
	{
		ToFlappyTop();
		Run("tap startButton");
		Assert.Equal("D", Text("healthValue"));
	}

	[Fact]
	public void FlightScoresTheCoinsTheModelCountedAndTheTopShowsIt()
	{
		ToFlappyTop();
		FlightTrainingModel model = Fly();
		int score = 0;
		model.OnUpdateScoreValueAsObservable().Subscribe(x => score = x);
		Run("tap howToPopupView/closeButton");
		Assert.True(EngineLoop.RunUntil(() => model.CurrentStatus == GameStatus.InGame, 300));
		for (int i = 0; i < 3; i++)
			Run("hold ascentButton 6", "wait 20");
		Assert.True(EngineLoop.RunUntil(() => SceneManager.Instance._currentScene == SceneManager.Scenes.ResultTraining, 2000));
		Program.Settle();

		Assert.True(score > 0);
		Assert.True(Shows(score + "pt"));
		JsonNode result = JsonNode.Parse(File.ReadAllText(Path.Combine(Application.persistentDataPath, "server", "server-state.json")))["flappy"]["1000001"]["last_result"];
		Assert.Equal(score, (int)result["score"]);
		Assert.False(string.IsNullOrEmpty(CacheInstance.game_edit_hash));
		Assert.Equal(CacheInstance.game_edit_hash, (string)result["hash1"]);

		Run("tap finishButton");
		Assert.True(Shows("2枚"));
		Assert.True(Shows($"{score:#,0} pt"));
	}

	[Fact]
	public void EachFlightTakesATicketAndWithoutOneTheStartIsOff()
	{
		ToFlappyTop();
		for (int tickets = 3; tickets > 0; tickets--)
		{
			Assert.True(Shows(tickets + "枚"));
			Assert.True(UnityEngine.Object.FindObjectsOfType<Button>().Single(b => b.name == "startButton").interactable);
			FlightTrainingModel model = Fly();
			if (tickets == 3) Run("tap howToPopupView/closeButton");
			Assert.True(EngineLoop.RunUntil(() => model.CurrentStatus == GameStatus.InGame, 300));
			Run("tap pauseButton", "tap retireButton", "tap agreeButton");
		}
		Assert.True(Shows("0枚"));
		Assert.False(UnityEngine.Object.FindObjectsOfType<Button>().Single(b => b.name == "startButton").interactable);
	}

	// A flight that doesn't climb falls onto the first pillar's lower half (the stage data's crevice and the scene's hit
	// circle in the units of the blank 1×1 flight area): the hit takes what the scene's GameEditParams says.
	[Fact]
	public void AFlightThatDoesNotClimbMeetsAPillarAndLosesHealth()
	{
		ToFlappyTop();
		Fly();
		Run("tap howToPopupView/closeButton");
		int full = int.Parse(Text("hpValue").Split('/')[0]);
		Run("wait 30");

		Assert.InRange(full - int.Parse(Text("hpValue").Split('/')[0]), 150, 200);
	}

	// A card without a skill, once the how-to has been seen: the start effect plays while the stage is set up, and the
	// flight goes on.
	[Fact]
	public void AFlightWithACardWithoutASkillFliesPastItsStart()
	{
		ToFlappyTop();
		FlightTrainingView.Prefs.showHowToPlay = false;
		Run("tap startButton", "tap thumbnailPrefab(Clone)/button#3", "tap preparTrainingView/startButton", "wait 60");

		Assert.Equal(SceneManager.Scenes.FlightTraining, SceneManager.Instance._currentScene);
		Assert.NotEqual("0 m", Text("distanceText"));
	}

	[Fact]
	public void ACoinThePlayerTouchesAddsItsScoreAndGaugeOnce()
	{
		ToFlappyTop();
		FlightTrainingModel model = Fly();
		Assert.Equal(GameStatus.Tutorial, model.CurrentStatus);
		var field = UnityEngine.Object.FindObjectOfType<FlightTrainingField>();
		var pool = Field<FieldObjectPool>(field, "fieldObjectPool");
		int score = model.ScoreValue;
		float gauge = model.BonusValue;

		ScoreObject coin = pool.ScoreObjectObjects.Get(field.gameObject);
		coin.SetParams(ScoreObject.Type.High, 50, 10f, 0.4f);
		coin.transform.position = field.PlayerManager.PlayerUnit.transform.position;
		EngineLoop.Step();
		EngineLoop.Step();

		Assert.Equal(score + 50, model.ScoreValue);
		Assert.Equal(gauge + model.BonusValues[(int)ScoreObject.Type.High], model.BonusValue);
		Assert.False(coin.gameObject.activeSelf);
	}

	[Fact]
	public void DamageTakesHealthKnocksBackAndGivesInvincibilityUntilTheLastHitEndsTheRun()
	{
		BootToHomeAsTheServerUser();
		var game = ScriptableObject.CreateInstance<GameEditParams>();
		game.damageValue = 400;
		game.damage_invincible_time = 3f;
		var model = new FlightTrainingModel();
		model.Initialize(game, ScriptableObject.CreateInstance<PlayerEditParams>(), ScriptableObject.CreateInstance<StageEditParams>());
		model.Player.SetCharacter(new UserCardData(new UserCardData.Response { card_id = 101, level = 10 }));
		model.SetupStage();
		model.SetGameStatus(GameStatus.InGame);
		int life = 0;
		model.Player.OnUpdateLifeAsObservable().Subscribe(x => life = x);
		float speed = model.Player.Speed.x;

		model.Player.Damage();
		Assert.Equal(600, life);
		Assert.True(model.Player.IsKnockback);
		Assert.Equal(-speed, model.Player.Speed.x);
		model.Player.Damage();
		Assert.Equal(600, life);

		model.Player.UpdateTimer(3.1f);
		Assert.False(model.Player.IsInvincible);
		model.Player.Damage();
		Assert.Equal(200, life);
		model.Player.UpdateTimer(3.1f);
		model.Player.Damage();
		Assert.Equal(0, life);
		Assert.False(model.Player.Alive);
		Assert.Equal(GameStatus.GameOver, model.CurrentStatus);
	}

	[Theory]
	[InlineData(0f, 5f, 2f, 3f, true)]    // circles that touch hit
	[InlineData(0f, 5.1f, 2f, 3f, false)]
	public void CirclesHitWhenTheyTouch(float x1, float x2, float r1, float r2, bool hit)
	{
		Assert.Equal(hit, Torrenia.Fc.FlappyCircus.Collision.CheckCollision(new Circle2D(new Vector2(x1, 0f), r1), new Circle2D(new Vector2(x2, 0f), r2)));
	}

	[Theory]
	[InlineData(0f, 0f, true)]     // centre inside the pillar
	[InlineData(1.9f, 0f, true)]   // overlapping its edge
	[InlineData(2f, 0f, false)]    // just touching its edge is no hit
	[InlineData(1.8f, 2.8f, false)] // off the corner: within reach on each axis, out of it diagonally
	public void ACircleHitsAPillarOnlyWhenItReachesIntoIt(float x, float y, bool hit)
	{
		var pillar = new Rectangle2D(new Vector2(0f, 0f), 2f, 4f);
		Assert.Equal(hit, Torrenia.Fc.FlappyCircus.Collision.CheckCollision(new Circle2D(new Vector2(x, y), 1f), pillar));
	}
}
