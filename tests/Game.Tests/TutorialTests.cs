using System;
using Xunit;

// The tutorial: a new phone (no takeover) creates a user whose tutorial is not cleared and, from TutorialStart, goes
// through the tutorial's scenes by the player's taps to Home; the rules it rests on: where each step goes next (the
// scenario of the scene and leader, then the scene after it) and the check the tutorial's end makes.
public class TutorialTests : PlayerTests
{
	static SceneManager.Scenes Scene()
	{
		return SceneManager.Instance._currentScene;
	}

	// a tutorial scenario plays to its end, then the fade button's tap goes on
	static readonly string[] Story = { "wait 100", "tap _fadeButton" };

	[Fact]
	public void NewPhoneGoesThroughTheTutorialToHome()
	{
		Run("call Title.changeScene");
		Run(Story);
		Assert.Equal(SceneManager.Scenes.TutorialLeaderSelect, Scene());
		Assert.True(Shows("いっしょにがんばろうね！"));

		Run("tap _buttonOk", "tap OK");
		Run(Story);
		Assert.Equal(SceneManager.Scenes.GachaResult, Scene());

		Run("tap _objToGachaButton");
		Run(Story);
		Run("call TutorialMonoBehaviourBase.onClickNext", "tap UserBattleSupportNode(Clone)/_button", "call UserBattleSelectDeck.changeNextScene",
			"call UserBattleStartCutInManager.onClickSkip", "tap OK", "tap _button", "tap _okButton", "tap _okButton");
		Run(Story);
		Run("call TutorialCardCompositionExplain.onClickNext");
		Run(Story);
		Run("call CardEvolution.onClickConfirmation", "tap OK");
		Assert.Equal(SceneManager.Scenes.CardEvolutionResult, Scene());
		Assert.True(Shows("ミナ・覚醒"));

		Run("tap _okButton", "call TutorialMonoBehaviourBase.onClickNext");
		Assert.True(Shows("ミナ"));
		Run("tap _prefab(Clone)/_button");
		Run(Story);
		Assert.Equal(SceneManager.Scenes.TutorialEnd, Scene());

		Run("type TutorialEnd ハナ", "call TutorialEnd.onClickOpenConfirmationPopup", "tap OK", "tap _skipButton");
		Assert.Equal(SceneManager.Scenes.Home, Scene());
		Assert.True(SceneManager.Instance._isTutorialClear);

		// the end took the tutorial's TutorialManager away; a screen's own shows its explanation
		Run("call MainMenu.changeSceneCard");
		Assert.Equal(SceneManager.Scenes.Card, Scene());
		Assert.True(Shows("1/7"));
	}

	[Theory]
	[InlineData(2, SceneManager.Scenes.TutorialLeaderSelect, "3", SceneManager.Scenes.GachaResult)] // the draw (GachaAnim) goes on by itself
	[InlineData(1, SceneManager.Scenes.GachaResult, "6", SceneManager.Scenes.TutorialUserBattleExplain)]
	[InlineData(3, SceneManager.Scenes.TutorialCardCompositionExplain, "10", SceneManager.Scenes.CardEvolution)]
	[InlineData(2, SceneManager.Scenes.ScenarioCharacter, "14", SceneManager.Scenes.TutorialEnd)]
	public void AStepPlaysTheScenarioOfItsSceneAndLeaderThenTheSceneAfterIt(int leader, SceneManager.Scenes step, string scenario, SceneManager.Scenes after)
	{
		Run("call Title.changeScene");
		TutorialManager.Instance.setLeaderSelectCharaId(leader);
		SceneManager.Instance.pushScene(step);
		Program.Settle();

		TutorialManager.Instance.changeSceneNextTutorial();
		Program.Settle();
		Assert.Equal(SceneManager.Scenes.ScenarioExecution, Scene());
		Assert.Equal(scenario, TutorialManager.Instance._scenarioCount);

		Run(Story);
		Assert.Equal(after, Scene());
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(4, false)] // not one of the leaders offered
	[InlineData(0, false)] // none chosen
	public void TheTutorialEndsOnTheServerOnlyWithALeaderItOffered(int leader, bool ends)
	{
		Run("call Title.changeScene");
		Run(Story); // the leader select offers leaders 1..3
		TutorialCache.Instance.setLeaderSelectCharaIdCache(leader);
		SceneManager.Instance.pushScene(SceneManager.Scenes.TutorialEnd);
		Program.Settle();

		Run("type TutorialEnd ハナ", "call TutorialEnd.onClickOpenConfirmationPopup", "tap OK");
		Assert.Equal(!ends, Shows("情報が正しくありません"));
		Assert.Equal(ends, SceneManager.Instance._isTutorialClear);
		Assert.Equal(ends, Scene() != SceneManager.Scenes.TutorialEnd);

		// the server keeps the end: the user's info carries the clear time, as Title's takeover reads it
		ApiResult info = null;
		ApiManager.Instance.StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_USER_INFO, result => info = result));
		Program.Settle();
		UserInfoModel model = new UserInfoModel();
		model.DeSerialize(info._data.GetJsonDicForKey(DefsJsonKey.UserInfo.USER_INFO_KEY));
		Assert.Equal(ends, model._tutorialClearTime.HasValue);
	}
}
