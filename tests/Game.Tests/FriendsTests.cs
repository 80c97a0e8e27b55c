using System;
using System.Linq;
using UnityEngine.UI;
using Xunit;

// The friend screens and the user search from Home, as the server data's user (friend フレンド, applied to ミナト,
// waited on by ユウ; レン is known to nobody), by the player's taps.
public class FriendsTests : PlayerTests
{
	public FriendsTests()
	{
		BootToHomeAsTheServerUser();
		Run("call Home.changeSceneFriend");
	}

	// the names on the rows of the list shown
	static string[] Rows()
	{
		return UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.name == "_name").Select(t => t.text).ToArray();
	}

	// the friend menu's badges
	static string[] Badges()
	{
		return UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.name == "_friendText").Select(t => t.text).ToArray();
	}

	[Fact]
	public void ApprovedPlayerJoinsTheFriendsAndADeletedFriendLeavesTheListTheRestStays()
	{
		Run("tap FriendButton(Clone)/_button/_target#3", "tap _approvalButton", "tap OK");
		Assert.Empty(Rows());

		Run("tap _objBackButton/_objBackButton", "tap FriendButton(Clone)/_button/_target#1");
		Assert.Equal(new[] { "フレンド", "ユウ" }, Rows());

		Run("tap _deleteButton#2", "tap OK", "tap 閉じる");
		Assert.Equal(new[] { "フレンド" }, Rows());
		Assert.True(Shows("1/30"));

		Run("tap _objBackButton/_objBackButton");
		Assert.Equal(SceneManager.Scenes.Friend, SceneManager.Instance._currentScene);
	}

	[Theory]
	[InlineData("_approvalButton", new[] { "フレンド", "ユウ" })]
	[InlineData("_denialButton", new[] { "フレンド" })]
	public void WaitingPlayerBecomesAFriendOnlyWhenApproved(string decision, string[] friends)
	{
		Assert.Contains("1", Badges());
		Run("tap FriendButton(Clone)/_button/_target#3");
		Assert.Equal(new[] { "ユウ" }, Rows());

		Run("tap " + decision, "tap OK");
		Assert.Empty(Rows());

		Run("tap _objBackButton/_objBackButton");
		Assert.DoesNotContain("1", Badges());

		Run("tap FriendButton(Clone)/_button/_target#1");
		Assert.Equal(friends, Rows());
	}

	[Fact]
	public void FoundPlayerIsAppliedToAndATakenBackApplicationLeavesTheApplyingList()
	{
		Run("tap FriendButton(Clone)/_button/_target#4", "type _searchField 1000005", "call UserSearch.startSearch", "tap OK");
		Run("tap _objBackButton/_objBackButton", "tap FriendButton(Clone)/_button/_target#2");
		Assert.Equal(new[] { "ミナト", "レン" }, Rows());

		Run("tap _canselButton", "tap OK");
		Assert.Equal(new[] { "レン" }, Rows());
	}

	[Theory]
	[InlineData("1000005", "「レン」さん")]
	[InlineData("9999999", "コーチが存在しません")]
	[InlineData("", "IDがありません")]
	public void SearchAsksToApplyOnlyToAPlayerWithTheId(string id, string message)
	{
		Run("tap FriendButton(Clone)/_button/_target#4");
		Assert.True(Shows("1000001"));

		Run("type _searchField " + id, "call UserSearch.startSearch");
		Assert.True(Shows(message));
		Assert.Equal(id == "1000005", UnityEngine.Object.FindObjectsOfType<Button>().Any(b => b.name == "OK"));
	}
}
