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
		UnityEngine.SceneManagement.SceneManager.LoadScene("Effect");
		var old = GameObject.Find("Effect");

		var load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Fps");
		Assert.False(load.isDone);
		EngineLoop.Step();
		Assert.True(load.isDone);
		Assert.True(old == null);
		Assert.True(kept != null);
		var fps = GameObject.Find("Fps").GetComponent<DebugFPS>();
		var text = fps.transform.Find("FPSText").GetComponent<Text>();

		// the first half-second window counts from time zero; the second reads the loop's 30 frames a second
		EngineLoop.Run(31);
		Assert.StartsWith("FPS:", text.text);
		Assert.Equal(30f, float.Parse(text.text.Substring(4), System.Globalization.CultureInfo.InvariantCulture), 2);
	}
}
