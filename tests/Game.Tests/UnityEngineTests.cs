using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// the engine stand-in's loop is one static player: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UnityEngineTests
{
	public UnityEngineTests() => EngineLoop.Reset();

	[Fact]
	public void LoopRunsStartOnceBeforeTheUpdates()
	{
		var effect = new GameObject("Effect", typeof(Image)).AddComponent<EffectObjectAT>();
		Assert.Equal(1f, effect.transform.localScale.x);

		EngineLoop.Step();
		Assert.Equal(0f, effect.transform.localScale.x, 4);
		EngineLoop.Step();
		Assert.Equal(-0.2f, effect.transform.localScale.x, 4);
	}

	[Fact]
	public void ButtonCoroutineWaitsOnTheNestedLoadingCoroutineAndItsSeconds()
	{
		var panel = new GameObject("Panel");
		var loading = panel.AddComponent<FewLoading>();
		var bypass = panel.AddComponent<BypassButtonEvent>();
		var view = panel.transform.Find("_objView").gameObject;

		bypass.StartCoroutine(bypass.buttonStartCoroutine(loading.endLoading()));
		EngineLoop.Run(14);
		Assert.True(view.activeSelf);
		Assert.NotNull(BypassButtonEvent._coroutine);
		Assert.False(bypass.target.interactable);

		EngineLoop.Run(2);
		Assert.False(view.activeSelf);
		Assert.Null(BypassButtonEvent._coroutine);
		EngineLoop.Step();
		Assert.True(bypass.target.interactable);
	}

	[Fact]
	public void SceneLoadReplacesTheOldRootAndRunsTheNewRootsLifecycle()
	{
		EngineLoop.SceneTable["Effect"] = typeof(EffectObjectAT);
		EngineLoop.SceneTable["Fps"] = typeof(DebugFPS);
		var kept = new GameObject("Kept");
		Object.DontDestroyOnLoad(kept);
		SceneManager.LoadScene("Effect");
		var old = GameObject.Find("Effect");

		SceneManager.LoadScene("Fps");
		Assert.True(old == null);
		Assert.True(kept != null);
		Assert.Equal("Fps", SceneManager.GetActiveScene().name);
		var fps = GameObject.Find("Fps").GetComponent<DebugFPS>();
		var text = fps.transform.Find("FPSText").GetComponent<Text>();

		EngineLoop.Run(16);
		Assert.StartsWith("FPS:30", text.text);
	}
}
