using System;
using System.Collections.Generic;
using System.Linq;
using TORVATRA.Unity;
using Torrenia.Fc.Chat;
using Torrenia.Fc.Circle;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The circle screens from Home, as the server data's user: the leader of ほしのわ (sub leader フレンド, members ミナト and
// ユウ); ひだまり takes anyone in at once, あかつき invited the user; ソラ is in no circle; the circle event is Home's second
// event banner. By the player's taps.
public class CircleTests : PlayerTests
{
	public CircleTests()
	{
		BootToHomeAsTheServerUser();
	}

	// the texts of the active objects whose path ends so
	static string[] Texts(string path)
	{
		return UnityEngine.Object.FindObjectsOfType<Text>().Where(t => PathOf(t.transform).EndsWith("/" + path)).Select(t => t.text).ToArray();
	}

	// the names on the rows of a scroll view
	static string[] Rows(string scrollView)
	{
		return Texts(scrollView + "/content/itemPrefab(Clone)/_name");
	}

	static T Find<T>(string name) where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType<T>().Single(c => c.name == name);
	}

	static bool Active(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<GameObject>().Any(g => g.name == name);
	}

	static SceneManager.Scenes Scene()
	{
		return SceneManager.Instance._currentScene;
	}

	// the leader disbands ほしのわ and comes back to the circle button: the search top
	static void DisbandAndOpenTheSearch()
	{
		Run("call MainMenu.changeSceneCircle", "tap _menuButton", "tap _dissolutionButtondeItem", "tap _confirmationDissolutionPopUp/_decisionButton",
			"tap _confirmationExecutionPopup/_decisionButton", "call MainMenu.changeSceneCircle");
	}

	[Fact]
	public void ACircleFoundByItsIdTakesThePlayerInAndItsHomeShowsIt()
	{
		DisbandAndOpenTheSearch();
		Assert.Equal(SceneManager.Scenes.CircleSearchTop, Scene());
		Assert.Equal(new[] { "ひだまり", "あかつき" }, Rows("_searchCircleScrollView"));
		Run("tap _informationButton#2");
		Assert.Equal(new[] { "アオイ" }, Texts("_circleInformationPopUp/leaderNameText"));

		Run("type _circleIdSearch 501", "tap _circleSearchButton");
		Assert.Equal(new[] { "ひだまり" }, Texts("_nameText"));

		Run("tap _confirmationCirclePopUp/_decideButton", "tap _confirmationExecutionPopup/_decisionButton");
		Assert.Equal(SceneManager.Scenes.CircleHome, Scene());
		Assert.Equal(new[] { "ひだまり" }, Texts("_informationView/_name"));
		Assert.Equal(new[] { "2 / 20" }, Texts("_memberCount"));
	}

	[Fact]
	public void AnEmptyNameIsRefusedByTheModerationAndANamedCircleIsBuiltWithTheUserAsItsLeader()
	{
		DisbandAndOpenTheSearch();
		Run("tap _createCircleButton", "type _messageInput 初心者歓迎", "tap _createButton");
		Assert.Equal(SceneManager.Scenes.CircleSearchTop, Scene());

		Run("type _circleNameInput こもれび", "tap _createButton");
		Assert.Equal(SceneManager.Scenes.CircleHome, Scene());
		Assert.Equal(new[] { "こもれび" }, Texts("_informationView/_name"));
		Run("tap _menuButton");
		Assert.True(Active("_dissolutionButtondeItem"));
	}

	[Fact]
	public void TheLeaderEditsTheCircleAndItsHomeShowsTheNewName()
	{
		Run("call MainMenu.changeSceneCircle", "tap _menuButton");
		Assert.True(Active("_changeInformationButton") && Active("_dissolutionButtondeItem") && Active("authorityTransferButton"));
		Assert.False(Active("_withdrawalButton"));

		Run("tap _changeInformationButton", "type _circleNameInput ほしのわ二号", "tap _createButton", "tap _objBackButton/_objBackButton");
		Assert.Equal(SceneManager.Scenes.CircleHome, Scene());
		Assert.Equal(new[] { "ほしのわ二号" }, Texts("_informationView/_name"));
	}

	[Fact]
	public void BackOnTheHomeOfADisbandedCircleThePlayerIsToldAndSentHome()
	{
		Run("call MainMenu.changeSceneCircle", "tap _menuButton", "tap _dissolutionButtondeItem", "tap _confirmationDissolutionPopUp/_decisionButton");
		Run("tap _objBackButton/_objBackButton");
		Assert.Equal(SceneManager.Scenes.CircleHome, Scene());
		Assert.Equal(new[] { "サークルが解散されたか\nサークルから除名されました\nホームに移動します" }, Texts("_confirmationExecutionPopup/_text"));

		Run("tap _confirmationExecutionPopup/_decisionButton");
		Assert.Equal(SceneManager.Scenes.Home, Scene());
	}

	[Fact]
	public void AMemberGivenTheSubLeadersRoleMovesUpTheMemberList()
	{
		Run("call MainMenu.changeSceneCircle", "tap _menuButton", "tap _memberButton");
		Assert.Equal(new[] { "サンプル", "フレンド", "ミナト", "ユウ" }, Rows("_circleMembersScrollView"));

		Run("tap addPositionButton#3", "tap positionButtons1", "tap confirmationPositionPopup/decisionButton");
		Assert.Equal(new[] { "サンプル", "フレンド", "ユウ", "ミナト" }, Rows("_circleMembersScrollView"));
		Assert.Equal(new[] { "リーダー", "サブリーダー", "サブリーダー", "メンバー" }, Texts("positionText"));
	}

	[Fact]
	public void FullPositionsAndTheMembersOwnOneCannotBeChosen()
	{
		Run("call MainMenu.changeSceneCircle", "tap _menuButton", "tap _memberButton");
		Run("tap addPositionButton#3", "tap positionButtons1", "tap confirmationPositionPopup/decisionButton", "tap confirmationPositionPopup/closeButton");
		Run("tap addPositionButton#3");
		Assert.Equal(new[] { "ミナト" }, Texts("selectPositionPopup/userName"));
		Assert.Equal(new[] { false, false, true, true }, Enumerable.Range(0, 4).Select(i => Find<ButtonEx>("positionButtons" + i).interactable));
	}

	[Fact]
	public void AfterHandingOverTheLeadTheFormerLeaderManagesNoMemberAndMayLeave()
	{
		Run("call MainMenu.changeSceneCircle", "tap _menuButton", "tap authorityTransferButton");
		Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<ButtonEx>().Count(b => b.name == "_takeoverButton"));

		Run("tap _takeoverButton", "tap confirmationUserPopup/_decisionButton", "tap confirmationExecutionPopup/_decisionButton");
		Assert.Equal(SceneManager.Scenes.CircleMenu, Scene());
		Assert.True(Active("_withdrawalButton"));
		Assert.False(Active("_changeInformationButton") || Active("_dissolutionButtondeItem") || Active("authorityTransferButton"));

		Run("tap _memberButton");
		Assert.Equal(new[] { "リーダー", "メンバー", "メンバー", "メンバー" }, Texts("positionText"));
		Assert.False(Active("_objButtons"));
		Assert.False(Find<ButtonEx>("_inviteButton").interactable);

		Run("tap _objBackButton/_objBackButton", "tap _withdrawalButton", "tap _confirmationWithdrawalPopUp/_decideButton", "tap _confirmationExecutionPopup/_decisionButton");
		Assert.Equal(SceneManager.Scenes.Home, Scene());
		Run("call MainMenu.changeSceneCircle");
		Assert.Equal(new[] { "ほしのわ", "ひだまり", "あかつき" }, Rows("_searchCircleScrollView"));
	}

	[Fact]
	public void AnExpelledMemberCanBeInvitedAgainAndTheInviteListGoesByAttack()
	{
		Run("call MainMenu.changeSceneCircle", "tap _menuButton", "tap _memberButton");
		Run("tap _expulsButton#3", "tap _confirmationUserPopUp/_decisionButton");
		Assert.Equal(new[] { "サンプル", "フレンド", "ミナト" }, Rows("_circleMembersScrollView"));

		Run("tap _inviteButton");
		Assert.Equal(new[] { "ソラ", "ユウ" }, Rows("_notAffiliationMembersScrollView"));

		Run("tap _inviteButton#3", "tap _confirmationUserPopUp/_decisionButton", "tap _invitedButton");
		Assert.Equal(new[] { "ユウ" }, Rows("_notAffiliationMembersScrollView"));
	}

	[Fact]
	public void InvestedGoldRaisesTheFacilitysLevelAndLeavesTheWallet()
	{
		Run("call MainMenu.changeSceneCircle", "tap _menuButton", "tap _facilityInformationButton");
		Assert.Equal(new[] { "Lv2", "Lv1", "Lv1" }, Texts("_circleFacilityGroup/_viewList0/_level").Concat(Texts("_viewList1/_level")).Concat(Texts("_viewList2/_level")));

		Run("tap _viewList2/_button", "tap _consumedPlusButtonList1", "tap _consumedPlusButtonList0");
		Assert.Equal(new[] { "あと9000" }, Texts("_nextExperience"));
		Assert.Equal(new[] { "25000 > 14000" }, Texts("_consumptionDifferenceGold"));

		Run("tap _decideButton");
		Assert.Equal(new[] { "Lv2", "Lv1", "Lv2" }, Texts("_circleFacilityGroup/_viewList0/_level").Concat(Texts("_viewList1/_level")).Concat(Texts("_viewList2/_level")));
		Assert.Equal(new[] { "オールラウンダーの防御力+2%" }, Texts("_viewList2/_explanation"));
		Assert.Equal(new[] { "14,000" }, Texts("_objMoney"));
	}

	[Theory]
	[InlineData("_consumedPlusButtonList2", "25000")] // 100000 is more than the wallet holds
	[InlineData("_consumedMinusButtonList0", "0")] // nothing below 0
	public void ThePlannedGoldStaysBetweenNothingAndTheWallet(string button, string planned)
	{
		Run("call MainMenu.changeSceneCircle", "tap _menuButton", "tap _facilityInformationButton", "tap _viewList2/_button", "tap " + button);
		Assert.Equal(new[] { planned }, Texts("_consumedGold"));
	}

	[Theory]
	[InlineData(0, 1, false, 5000, 0f)]
	[InlineData(7000, 2, false, 20000, 2000f / 15000f)]
	[InlineData(20000, 3, false, 50000, 0f)]
	[InlineData(60000, 4, true, 50000, 1f)]
	public void TheFacilityLevelIsTheLastThresholdTheGoldReaches(int gold, int level, bool max, int next, float slider)
	{
		var info = new CircleFacilityDetailInformation.CircleFacilityLevelUpInformation(gold, new Dictionary<int, int> { { 1, 0 }, { 2, 5000 }, { 3, 20000 }, { 4, 50000 } });
		Assert.Equal(level, info._Level);
		Assert.Equal(max, info._IsMaxLevel);
		Assert.Equal(next, info._NextExp);
		Assert.Equal(slider, info.getLevelUpSliderValue(), 4);
	}

	[Fact]
	public void APostIsModeratedThenKeptAndShowsOnTheBoardAndTheHome()
	{
		Run("call MainMenu.changeSceneCircle", "tap toBulletinBoardButton");
		Assert.Equal(new[] { "よろしくお願いします" }, Texts("itemPrefab(Clone)/_objMessage"));
		Assert.False(Find<ButtonEx>("button").interactable);

		Run("type inputField 今夜集まりましょう");
		Assert.True(Find<ButtonEx>("button").interactable);
		Run("tap _chatFunctionInputMessage/button");
		Assert.Equal(new[] { "よろしくお願いします", "今夜集まりましょう" }, Texts("itemPrefab(Clone)/_objMessage"));
		string textId = UnityEngine.Object.FindObjectOfType<TorvatraCorrespondence>().torvatraModel.ChatTextId;
		Assert.Equal("今夜集まりましょう", RestApiHelper.Request.GetInspection(textId).Wait().GetFirstEntry().data);

		Run("tap _iconViewList0", "tap _stamps1/_button", "tap _objBackButton/_objBackButton");
		Assert.Equal(SceneManager.Scenes.CircleHome, Scene());
		Assert.Equal(new[] { "サンプル" }, Texts("nameText"));
		Assert.False(Active("messageText"));
	}

	[Theory]
	[InlineData("Text[d]また明日<br>よろしく", ChatMessageInfo.MessageType.Text, "また明日\nよろしく", 0, 0)]
	[InlineData("Stamp[d]1-12", ChatMessageInfo.MessageType.Stamp, "Stamp", 1, 12)]
	[InlineData("Stamp[d]1", ChatMessageInfo.MessageType.Text, "エラー", 0, 0)]
	[InlineData("Stamp[d]a-2", ChatMessageInfo.MessageType.Text, "エラー", 0, 0)]
	[InlineData("Hi", ChatMessageInfo.MessageType.Text, "エラー", 0, 0)]
	public void ABoardMessageIsTextAfterItsTagOrAStampOfAGroupAndAnId(string message, ChatMessageInfo.MessageType type, string shown, int group, int stamp)
	{
		var info = new ChatMessageInfo(new Dictionary<string, object> { { "mid", 1000002L }, { "message", message } }, 1000001);
		Assert.Equal(type, info._Type);
		Assert.Equal(shown, info._Message);
		Assert.Equal(group, info._GroupId);
		Assert.Equal(stamp, info._StampId);
		Assert.False(info._isSelf);
	}

	[Fact]
	public void TheCircleEventRanksTheCirclesByTheirPointsAndListsTheRewardsOfEachRankTier()
	{
		Run("tap 閉じる", "drag _objEventBanner 100", "tap _objEventBanner/_objBannerObjectParent/BannerObject(Clone)", "tap _circleEventInfo/circleButton");
		Assert.Equal(SceneManager.Scenes.AccumulatedPointsEventTop, Scene());
		Assert.Equal(new[] { "5400pt", "2位" }, Texts("_circleEventInfo/highDisplayText").Concat(Texts("_circleEventInfo/centerDisplayText")));
		Assert.False(Active("lowDisplayText"));

		Run("tap _buttonList0/_button", "tap ViewCircleEventRankingView(Clone)/circleButton");
		Assert.Equal(new[] { "ひだまり", "ほしのわ", "あかつき" }, Texts("CircleEventRankingNode(Clone)/circleNameText"));
		Assert.Equal(new[] { "6200pt", "5400pt", "3100pt" }, Texts("CircleEventRankingNode(Clone)/circlePointText"));

		Run("tap ViewCircleEventRankingView(Clone)/_objFooterButtons/閉じる", "tap _buttonList1/_button", "type _dropdown サークルランキング報酬");
		Assert.Equal(new[] { "1位", "2〜3位" }, Texts("CreateCircleEventRankingRewardHeaderNode(Clone)/_valueText"));
		Assert.Equal(new[] { "スタミナドリンク×10", "ミナ×1", "スタミナドリンク×5" }, Texts("CreateCircleEventRankingRewardNode(Clone)/_itemName"));
	}
}
