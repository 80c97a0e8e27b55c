/*
 * Shows or hides the shared background canvas and camera when the scene changes. Each frame,
 * Update compares the SceneManager's recent scene with the last scene it handled. Only on a
 * mismatch does it recompute visibility and record the new scene, so the objects are toggled once
 * per change rather than every frame.
 */
using UnityEngine;

public class BackgroundManager : SingletonMonoBehaviour<BackgroundManager>
{
	private void Update()
	{
		if (this.isChangeScene())
		{
			// isHideBg is true for the listed full-screen scenes, so flag is false there and both
			// background objects are deactivated. Every other scene gets them active.
			bool flag = !this.isHideBg();
			this._objBackgroundCanvas.gameObject.SetActive(flag);
			this._objBackgroundCamera.gameObject.SetActive(flag);
			this._nowScene = SingletonMonoBehaviour<SceneManager>.Instance.getRecentScene();
		}
	}

	private bool isChangeScene()
	{
		return this._nowScene != SingletonMonoBehaviour<SceneManager>.Instance.getRecentScene();
	}

	private bool isHideBg()
	{
		bool result = false;
		// The result is true only when the recent scene matches one of the eighteen scenes named
		// in the condition. Any scene not named, including None, leaves the background visible.
		SceneManager.Scenes recentScene = SingletonMonoBehaviour<SceneManager>.Instance.getRecentScene();
		if (recentScene != SceneManager.Scenes.Opening && recentScene != SceneManager.Scenes.Title && recentScene != SceneManager.Scenes.LoginBonusAnim && recentScene != SceneManager.Scenes.GachaAnim && recentScene != SceneManager.Scenes.ScenarioExecution && recentScene != SceneManager.Scenes.Loading && recentScene != SceneManager.Scenes.Quest && recentScene != SceneManager.Scenes.QuestAnim && recentScene != SceneManager.Scenes.QuestSelectStage && recentScene != SceneManager.Scenes.QuestResult && recentScene != SceneManager.Scenes.BossAnim && recentScene != SceneManager.Scenes.RaidResult && recentScene != SceneManager.Scenes.RivalHistory && recentScene != SceneManager.Scenes.UserBattleResult && recentScene != SceneManager.Scenes.UserBattleAnimStart && recentScene != SceneManager.Scenes.UserBattleAnimSelectCard && recentScene != SceneManager.Scenes.UserBattleAnimBattle && recentScene != SceneManager.Scenes.UserBattleAnimResult)
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	[SerializeField]
	private Canvas _objBackgroundCanvas;

	[SerializeField]
	private Camera _objBackgroundCamera;
	

	/// <summary>
	/// Starts as None, so nothing is toggled until the recent scene first becomes something other
	/// than None.
	/// </summary>
	private SceneManager.Scenes _nowScene = SceneManager.Scenes.None;
}
