using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// SceneManager.pushScene on the engine stand-in, with the persistent GameStartup objects built as
/// the player builds them. The scene roots here only record the calls they get.
/// </summary>
[Collection("EngineLoop")]
public class SceneManagerTests
{
	static readonly List<string> calls = new List<string>();

	public class TitleRoot : MonoBehaviourBase
	{
		public override IEnumerator openScene() { calls.Add("Title.openScene"); yield return null; }
		public override IEnumerator openAnimation() { calls.Add("Title.openAnimation"); yield break; }
		public override IEnumerator closeScene(SceneManager.Scenes nextScene) { calls.Add("Title.closeScene " + nextScene); yield return new WaitForSeconds(0.1f); }
	}

	/// <summary>
	/// Pushes Home from its own openScene, as CommonBoot does at the end of the boot.
	/// </summary>
	public class BootRoot : MonoBehaviourBase
	{
		public override IEnumerator openScene() { calls.Add("CommonBoot.openScene"); SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Home); yield return null; }
		public override IEnumerator openAnimation() { calls.Add("CommonBoot.openAnimation"); yield break; }
		public override IEnumerator closeScene(SceneManager.Scenes nextScene) { calls.Add("CommonBoot.closeScene " + nextScene); yield break; }
	}

	public class HomeRoot : MonoBehaviourBase
	{
		public override IEnumerator openScene() { calls.Add("Home.openScene"); yield break; }
		public override IEnumerator openAnimation() { calls.Add("Home.openAnimation"); yield break; }
		public override IEnumerator closeScene(SceneManager.Scenes nextScene) { calls.Add("Home.closeScene " + nextScene); yield break; }
	}

	static SceneManager boot()
	{
		EngineLoop.Reset();
		calls.Clear();
		Application.persistentDataPath = Directory.CreateTempSubdirectory("scenes").FullName;
		EngineLoop.SceneTable["Title"] = typeof(TitleRoot);
		EngineLoop.SceneTable["CommonBoot"] = typeof(BootRoot);
		EngineLoop.SceneTable["Home"] = typeof(HomeRoot);
		var startup = new GameObject("GameStartup");
		Object.DontDestroyOnLoad(startup);
		startup.AddComponent<SoundManager>();
		startup.AddComponent<Loading>();
		startup.AddComponent<Torrenia.Fc.CommonObject>();
		var sceneManager = startup.AddComponent<SceneManager>();
		EngineLoop.Step();
		return sceneManager;
	}

	static void push(SceneManager sceneManager, SceneManager.Scenes scene)
	{
		sceneManager.pushScene(scene);
		Assert.True(EngineLoop.RunUntil(() => !sceneManager._IsNowLoading, 900));
	}

	[Fact]
	public void PushSceneClosesTheOldRootThenOpensAndAnimatesTheNewOne()
	{
		var sceneManager = boot();
		push(sceneManager, SceneManager.Scenes.Title);
		push(sceneManager, SceneManager.Scenes.Home);

		Assert.Equal(new[] { "Title.openScene", "Title.openAnimation", "Title.closeScene Home", "Home.openScene", "Home.openAnimation" }, calls);
		Assert.Equal(SceneManager.Scenes.Home, sceneManager._currentScene);
		Assert.Null(GameObject.Find("Title"));
	}

	[Fact]
	public void APushFromOpenSceneRunsAfterTheOpeningSceneHasFinished()
	{
		var sceneManager = boot();
		push(sceneManager, SceneManager.Scenes.CommonBoot);

		Assert.Equal(new[] { "CommonBoot.openScene", "CommonBoot.openAnimation", "CommonBoot.closeScene Home", "Home.openScene", "Home.openAnimation" }, calls);
		Assert.Equal("Home", sceneManager.getRecentSceneName());
	}

	[Fact]
	public void BackGoesToThePreviousSceneAndToHomeWhenThereIsNone()
	{
		var sceneManager = boot();
		push(sceneManager, SceneManager.Scenes.Title);
		push(sceneManager, SceneManager.Scenes.Home);

		sceneManager.pushSceneByBackScene();
		Assert.True(EngineLoop.RunUntil(() => !sceneManager._IsNowLoading, 900));
		Assert.Equal(SceneManager.Scenes.Title, sceneManager.getRecentScene());

		sceneManager.pushSceneByBackScene();
		Assert.True(EngineLoop.RunUntil(() => !sceneManager._IsNowLoading, 900));
		Assert.Equal(SceneManager.Scenes.Home, sceneManager.getRecentScene());
	}
}
