using System.Reflection;
using Torrenia.Fc;
using Torrenia.Fc.Command;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("EngineLoop")]
public class UniRxTests
{
	public UniRxTests()
	{
		EngineLoop.Reset();
	}

	[Fact]
	public void ScreenButtonClickReachesTheModelThroughOnClickAsObservable()
	{
		var view = new GameObject("UserBattleRankResult").AddComponent<UserBattleRankResultView>();
		// the rank badges, as the scene file wires them
		var badges = ScriptableObject.CreateInstance<UserRankBadgeData>();
		badges.spriteList = new[] { Resources.Load<Sprite>("rank1") };
		typeof(UserRankView).GetField("_rankBadgeData", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(view.GetComponentInChildren<UserRankView>(), badges);
		var model = new UserBattleRankResultModel();
		model.Deserialize();
		view.Initialise(model);
		int clicks = 0;
		model.screanButtonSubJect.Subscribe(_ => clicks++);

		view.transform.Find("_screanButton").GetComponent<Button>().onClick.Invoke();

		Assert.Equal(1, clicks);
	}

	[Fact]
	public void GaugeAnimationFromCoroutineEndsAfterItsFrames()
	{
		var gauge = new GameObject("Gauge").AddComponent<GaugeUpdater>();
		gauge.SetRange(0f, 100f);
		gauge.SetValue(0f);
		bool done = false;
		// 30/60 per step, one step a frame: the first at once, then one more each frame.
		gauge.SetValue(30f).Subscribe(_ => done = true);

		EngineLoop.Run(15);
		Assert.Equal(8f, gauge.CurrentValue);

		EngineLoop.Run(45);
		Assert.False(done);

		EngineLoop.Run(1);
		Assert.True(done);
		Assert.Equal(0.3f, gauge.Slider.value, 4);
	}

	[Fact]
	public void SuccessEffectFallsEachFrameByUpdateAsObservableAndDestroysItsBaseBelowZero()
	{
		var effect = new GameObject("SuccessObj").AddComponent<SuccessObj>();
		var baseObject = effect.transform.Find("baseObject").gameObject;
		effect.transform.position = new Vector3(0f, 10f, 0f);

		EngineLoop.Run(3);
		var y = effect.transform.position.y;
		EngineLoop.Run(1);
		Assert.Equal(y - 3f, effect.transform.position.y);

		Assert.True(EngineLoop.RunUntil(() => baseObject == null, 5));
		Assert.True(effect.transform.position.y < 0f);
	}

	// The player-loop timing that the game's callers of Observable.Timer (FlappyCircus/PlayerUnit) and EveryUpdate
	// (the Mission views) get.
	[Fact]
	public void TimerFiresWhenSimulatedTimeReachesItsDueTime()
	{
		bool fired = false;
		Observable.Timer(System.TimeSpan.FromSeconds(1d)).Subscribe(_ => fired = true);

		EngineLoop.Run(29);
		Assert.False(fired);
		EngineLoop.Run(1);
		Assert.True(fired);
	}

	[Fact]
	public void EveryUpdateGivesOneValuePerFrame()
	{
		var frames = new System.Collections.Generic.List<long>();
		Observable.EveryUpdate().Subscribe(frames.Add);

		EngineLoop.Run(3);

		Assert.Equal(new long[] { 0, 1, 2 }, frames);
	}
}
