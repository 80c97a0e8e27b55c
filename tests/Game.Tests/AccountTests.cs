using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Account: Home's banners, notices and character, the menu, the login bonus, maintenance, and the written classes they rest on.
public class AccountTests : PlayerTests
{
	/// <summary>A root whose close waits for good on an API error (a path without payload answers FATAL; its popup offers Title).</summary>
	public class ClosingOnAnError : MonoBehaviourBase
	{
		public override IEnumerator closeScene(SceneManager.Scenes nextScene)
		{
			yield return StartCoroutine(ApiManager.Instance.requestApi(Api.Url.DXP, null));
		}
	}

	[Fact]
	public void TitleFromTheErrorPopupOfAClosingSceneGetsThroughThePushQueuedBehindIt()
	{
		EngineLoop.SceneTable["Debug"] = typeof(ClosingOnAnError);
		SceneManager.Instance.pushScene(SceneManager.Scenes.Debug);
		Program.Settle();
		SceneManager.Instance.pushScene(SceneManager.Scenes.Home);
		Program.Settle(300);
		Assert.True(Shows(DefsStr.PopupTitle.COMMUNICATION_ERROR));

		Run("tap " + DefsStr.PopupButtonText.TO_TITLE);

		Assert.Equal(SceneManager.Scenes.Title, SceneManager.Instance._currentScene);
		Assert.False(SceneManager.Instance._IsNowLoading);
	}

	[Fact]
	public void HomeShowsBothBannerRowsTheSwipeChangesTheCharacterAndANoticeShowsItsDetail()
	{
		BootToHomeAsTheServerUser();
		Assert.True(Shows("ピックアップガチャ開催中") && Shows("累計ptイベント開催中！") && Shows("ミナ"));

		Run("drag _controlDrag -100", "tap _button/_target");

		Assert.True(Shows("リオ"));
		Assert.True(Shows("ピックアップガチャを開催中です。"));
	}

	// a click on the character without a drag speaks a line and keeps the character
	[Fact]
	public void AClickOnTheHomeCharacterKeepsIt()
	{
		BootToHomeAsTheServerUser();
		UnityEngine.Object.FindObjectOfType<HomeCharaControlDrag>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
		Program.Settle();

		Assert.True(Shows("ミナ") && !Shows("リオ"));
	}

	[Fact]
	public void ANoticeDetailReplacesTheListAndBackShowsTheListOnce()
	{
		BootToHomeAsTheServerUser();
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<CreateBanner>().Length);

		Run("tap _button/_target#2");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<CreateBanner>());
		Assert.Single(UnityEngine.Object.FindObjectsOfType<CreateNoticeDetailText>());

		Run("tap _objButton");
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<CreateBanner>().Length);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<CreateNoticeDetailText>());
	}

	[Fact]
	public void MenuIssuesTheTakeoverCodeAndAWrongSecretCommandShowsItsErrorARightOneItsSuccess()
	{
		BootToHomeAsTheServerUser();
		Run("call MainMenu.changeSceneMenu", "tap _button/_target#8", "tap コード発行");
		Assert.True(Shows("あなたのID : 1000001") && Shows("引き継ぎコード : torrenia"));

		Run("tap 閉じる", "tap screenButton", "tap upButton", "tap okButton");
		Assert.True(Shows(DefsStr.SecretCommandText.ERROR));

		Run("tap closeButton", "tap rightButton", "tap leftButton", "tap rightButton", "tap leftButton", "tap okButton");
		Assert.StartsWith(DefsStr.SecretCommandText.SUCCESS, GameObject.Find("resultText").GetComponent<Text>().text);
	}

	[Fact]
	public void TheDaysFirstLoginPlaysTheLoginBonusThenGoesHome()
	{
		PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_CODE.ToString(), CryptAES.getEncryptString("1000001"));
		PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_KEY.ToString(), CryptAES.getEncryptString("5e1c0a7d9b2f4e6a8c3d1f0b7a9e2c4d"));
		UserInfo.setUserData(UserInfo.getUserIdCryptAES(), UserInfo.getUserKeyCryptAES());
		TutorialManager.Instance.executionTutorialEnd();
		Run("call Title.changeScene");
		Assert.Equal(SceneManager.Scenes.LoginBonusAnim, SceneManager.Instance._currentScene);

		Run("tap _touchButton", "wait 60");
		Assert.True(Shows("1日目のログインボーナスを受け取りました"));

		Run("tap OK", "wait 60", "tap _touchButton", "tap _touchButton");
		Assert.Equal(SceneManager.Scenes.Home, SceneManager.Instance._currentScene);
	}

	[Fact]
	public void MaintenanceShowsItsMessageWhenAButtonsRequestFindsTheServerInMaintenance()
	{
		BootToHomeAsTheServerUser();
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "server", GameServer.MaintenanceFile), "メンテナンス中");

		Run("call MainMenu.changeSceneQuest");

		Assert.Equal(SceneManager.Scenes.Maintenance, SceneManager.Instance._currentScene);
		Assert.True(Shows("メンテナンス中"));
	}
}

// The login bonus's day, as the server keeps it for the user: the state is written before the start.
[Collection("EngineLoop")]
public class LoginBonusDayTests : IDisposable
{
	readonly string _folder = Path.Combine(Path.GetTempPath(), "login-bonus-tests-" + Guid.NewGuid().ToString("N"));
	GameServer _server;

	public void Dispose()
	{
		EngineLoop.Reset();
		_server?.Dispose();
		Directory.Delete(_folder, true);
	}

	[Theory]
	[InlineData(null, 0, 1)] // the user's first login: day 1
	[InlineData(-1, 3, 4)] // the first login of a day: the day after the kept one
	[InlineData(-1, 7, 1)] // after day 7 comes day 1
	[InlineData(0, 3, 0)] // a later login that day: none
	public void TheDaysFirstLoginAnswersTheNextDayAndLaterLoginsNone(int? keptDaysAgo, int keptDay, int expectedDay)
	{
		Directory.CreateDirectory(Path.Combine(_folder, "server"));
		if (keptDaysAgo != null)
			File.WriteAllText(Path.Combine(_folder, "server", "server-state.json"), "{\"login_bonus\":{\"1000001\":{\"date\":\"" + DateTime.Now.AddDays(keptDaysAgo.Value).ToString("yyyy-MM-dd") + "\",\"day\":" + keptDay + "}}}");
		EngineLoop.Reset();
		_server = Program.Start(_folder);
		Program.Settle();
		PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_CODE.ToString(), CryptAES.getEncryptString("1000001"));
		PlayerPrefs.SetString(Defs.PLAYER_PREFS_DIRECTLY_USE_KEY.AUTH_KEY.ToString(), CryptAES.getEncryptString("5e1c0a7d9b2f4e6a8c3d1f0b7a9e2c4d"));

		ApiResult answer = null;
		ApiManager.Instance.StartCoroutine(ApiManager.Instance.requestApi(Api.Url.GET_LOGINBONUS_INFO, r => answer = r));
		Program.Settle();
		var model = new Torrenia.Fc.LoginBonus.LoginBonusModel();
		model.DeSerialize(answer._data);

		Assert.Equal(expectedDay, model._normalInfo._bonusIndex);
		Assert.Equal(expectedDay > 0, model._normalInfo._dialogList._GetLoginBonus != null);
	}
}
