using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Torrenia.Fc.Communication;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The event screens on the server stand-in's data: the points event (its top from the PvP top's banner), the
// communication event (its top from the quest screen's event tab, and its quest), the collaboration event.
public class EventTests : PlayerTests
{
	static string[] Texts(string under)
	{
		return UnityEngine.Object.FindObjectsOfType<Text>().Where(t => PathOf(t.transform).Contains(under) && t.text != null).Select(t => t.text).ToArray();
	}

	static bool Active(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<GameObject>().Any(go => PathOf(go.transform).EndsWith("/" + name));
	}

	[Fact]
	public void CollaborationTopShowsThePeriodAndBothMedalsRewards()
	{
		BootToHomeAsTheServerUser();
		SceneManager.Instance.pushScene(SceneManager.Scenes.CollaborationEventTop);
		Program.Settle();
		Assert.True(Shows("12/01 15:00～12/31 23:59"));

		Run("tap rewardButton");
		Assert.Contains("メダル5枚", Texts("rewardPopupView"));
		Assert.Contains("スタミナドリンク×2", Texts("rewardPopupView"));
	}

	[Fact]
	public void PointsEventTopFromThePvpBannerShowsRanksRankingsRivalAndTheFlappyButton()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneUserBattle", "tap BannerClick");
		Assert.Equal(SceneManager.Scenes.AccumulatedPointsEventTop, SceneManager.Instance._currentScene);
		Assert.True(Shows("25位"));
		Assert.True(Shows("300pt"));

		Run("tap _buttonList0/_button");
		Assert.Contains("ミオ", Texts("_objRankingPopUp"));
		Run("tap _totalRankingButton", "type _dropdown 24位～26位");
		Assert.Equal(new[] { "24位", "25位", "26位" }, Texts("_objCreateList/EventRankingView").Where(t => t.EndsWith("位")));
		Assert.Contains("25位", Texts("EventRankingPlayerNode"));

		Run("tap 閉じる", "tap _buttonList5/_button");
		Assert.Contains("ランク外", Texts("_objRaivalPopup"));
		Run("tap 閉じる", "tap _buttonList7/_button");
		Assert.Equal(SceneManager.Scenes.FlappyEventTop, SceneManager.Instance._currentScene);
	}

	[Fact]
	public void TheRankingRewardsShowEachTiersRankRange()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneUserBattle", "tap BannerClick", "call AccumulatedPointsEventTop.openEventRankingRewardPopup");
		Assert.Equal(new[] { "1〜10位", "11〜100位" }, Texts("_objRewardPopUp").Where(t => t.EndsWith("位")));
	}

	[Fact]
	public void CircleEventTopShowsTheCirclesPointsRankAndRankingWithoutTheDeckButton()
	{
		BootToHomeAsTheServerUser();
		Cache.getInstance().set("EventTop_EVENT_ID", 4); // DefsCache.EventTop.EVENT_ID, as Home sets it for the event's banner
		SceneManager.Instance.pushScene(SceneManager.Scenes.AccumulatedPointsEventTop);
		Program.Settle();
		Assert.True(Active("_buttonList7/_button"));
		Assert.False(Active("_buttonList6/_button"));

		Run("tap _circleEventInfo/circleButton");
		Assert.True(Shows("5400pt"));
		Assert.True(Shows("2位"));
		Run("tap _buttonList0/_button", "tap ViewCircleEventRankingView(Clone)/circleButton");
		Assert.Contains("あかつき", Texts("_objRankingPopUp"));
	}

	[Theory]
	[InlineData(1200, 300)]  // the nearest reward above: 1500
	[InlineData(1500, 1500)] // a reward just reached counts as reached: the next is 3000
	[InlineData(0, 1000)]
	[InlineData(3000, 0)]    // all reached
	public void PointsToTheNextRewardAreTheGapToTheNearestRewardAbove(int points, int next)
	{
		var rewards = new List<object>();
		foreach (int at in new[] { 3000, 1000, 1500 })
			rewards.Add(new Dictionary<string, object> { { "experience_point", (long)at } });
		var model = new AccumulatedPointsEventModel();
		model.DeSerialize(new Dictionary<string, object> { { "experience_point", (long)points }, { "experience_reward_list", rewards } });
		Assert.Equal(next, model._nextRewardPoint);
	}

	[Fact]
	public void CommunicationTopFromTheQuestTabLeadsToTrainingTalkAndDropsWhosePointsTheTopShows()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneQuest", "tap _changeSceneEventTop");
		Assert.Equal(SceneManager.Scenes.CommunicationTop, SceneManager.Instance._currentScene);
		Assert.True(Shows("Lv.1/5"));
		Assert.True(Shows("300 pt"));

		Run("tap startButton", "tap physicalFitnessButton", "wait 10");
		Assert.True(Shows("ユイ"));
		Run("tap talkButton", "tap talkButton", "wait 100");
		Assert.NotNull(GameObject.Find("physicalFitnessButton"));
		Assert.Contains("1", Texts("dropItemsView"));
		Assert.True(Shows("38 / 60") || Shows("35 / 60"));

		Run("tap eventTopButton");
		Assert.True(Shows("60 pt"));
		Assert.True(Shows("240 pt"));
	}

	[Fact]
	public void ATrainingSpendsTheUsersStaminaWhichTheNextLoginShows()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneQuest", "tap _changeSceneEventTop", "tap startButton", "tap physicalFitnessButton");
		SceneManager.Instance.pushScene(SceneManager.Scenes.Title);
		Program.Settle();
		Run("call Title.changeScene");

		Assert.Equal("35/60", Text("_objStaminaValue"));
	}

	static CommunicationQuestModel QuestModel(List<TrainingResultInfo> results)
	{
		Cache.getInstance().set("CommunicationEvent_EVENT_ID", 2); // DefsCache.CommunicationEvent.EVENT_ID, as the quest tab sets it
		var model = new CommunicationQuestModel();
		model.Initialize();
		model.OnFetchQuestDataAsObservable().Subscribe(results.Add);
		model.OnAfterTrainingAsObservable().Subscribe(results.Add);
		return model;
	}

	static void Await(IObservable<Unit> request)
	{
		bool done = false;
		request.Subscribe(_ => done = true);
		Assert.True(EngineLoop.RunUntil(() => done, 300));
	}

	[Fact]
	public void TrainingsLevelUpOnceTheExpPassesTheNextLevelAndTheThirdStartsAFever()
	{
		BootToHomeAsTheServerUser();
		var results = new List<TrainingResultInfo>();
		CommunicationQuestModel model = QuestModel(results);
		Await(model.FetchQuestData());
		Assert.Equal(FeverType.Default, model.FeverState);
		Assert.False(results[0].CommunicationInfo.IsLevelup);

		Await(model.Training(TrainingType.PhysicalFitness));   // 40
		Await(model.Training(TrainingType.ClassroomLearning)); // 70
		Assert.Equal(new[] { false, false }, results.Skip(1).Select(r => r.CommunicationInfo.IsLevelup));
		Assert.Equal(FeverType.Default, model.FeverState);
		Await(model.Training(TrainingType.PhysicalFitness));   // 110: level 2 from 100
		Assert.True(results[3].CommunicationInfo.IsLevelup);
		Assert.Equal(2, model.CommunicationLevel);
		Assert.Equal(FeverType.Start, model.FeverState);
		Await(model.Training(TrainingType.Skip));
		Assert.False(results[4].CommunicationInfo.IsLevelup);
		Assert.Equal(FeverType.Fever, model.FeverState);
	}

	[Fact]
	public void ATalkWithManualsNeedsAsManyAsItUsesAndAsksForMoreOtherwise()
	{
		BootToHomeAsTheServerUser();
		CommunicationQuestModel model = QuestModel(new List<TrainingResultInfo>());
		int asked = 0;
		model.OnRequireManualAsObservable().Subscribe(_ => asked++);
		Await(model.FetchQuestData());
		Await(model.Training(TrainingType.PhysicalFitness));
		Await(model.Training(TrainingType.ClassroomLearning)); // the second training opens a talk
		Assert.NotNull(model.CommunicationId);
		Assert.Equal(3, model.UserStatusInfo.EventItem);
		Assert.True(model.ConfirmationManualNum(3));

		Await(model.Communication(TalkType.Manual));
		Assert.Null(model.CommunicationId);
		Assert.Equal(2, model.UserStatusInfo.EventItem);
		Assert.Equal(0, asked);
		Assert.False(model.ConfirmationManualNum(3));
		Assert.Equal(1, asked);
	}

	[Theory]
	[InlineData(new[] { false }, FeverType.Default)]
	[InlineData(new[] { true }, FeverType.Start)]
	[InlineData(new[] { true, true }, FeverType.Fever)]
	[InlineData(new[] { false, true, true, false }, FeverType.Finish)]
	[InlineData(new[] { true, false, false }, FeverType.Default)]
	[InlineData(new[] { true, false, true }, FeverType.Start)]
	public void FeverStartsStaysAndFinishesWithTheServersFeverFlag(bool[] fevers, FeverType state)
	{
		var model = new CommunicationQuestModel();
		MethodInfo update = typeof(CommunicationQuestModel).GetMethod("UpdateFeverState", BindingFlags.Instance | BindingFlags.NonPublic);
		Type response = typeof(CommunicationQuestModel).GetNestedType("FeverInfoResponse", BindingFlags.NonPublic);
		foreach (bool fever in fevers)
		{
			object r = Activator.CreateInstance(response, true);
			response.GetProperty("is_fever").SetValue(r, fever);
			response.GetProperty("limit_time").SetValue(r, fever ? "2026-12-31 23:59:59" : "");
			update.Invoke(model, new[] { r });
		}
		Assert.Equal(state, model.FeverState);
	}
}
