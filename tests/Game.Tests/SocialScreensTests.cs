using System;
using System.Linq;
using UniRx;
using UnityEngine.UI;
using Xunit;

// The profile, presents, missions, help and support from Home, as the server data's user, by the player's taps.
public class SocialScreensTests : PlayerTests
{
	public SocialScreensTests()
	{
		BootToHomeAsTheServerUser();
	}

	static string[] Texts(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.name == name).Select(t => t.text).ToArray();
	}

	[Fact]
	public void ChangedNameAndSelfIntroductionShowOnTheProfileAndAgainOnTheNextVisit()
	{
		Run("call MainMenu.changeSceneMenu", "tap _button/_target#4");
		Assert.Equal(new[] { "サンプル" }, Texts("_objName"));

		Run("call Profile.openChangeNamePopup", "type _objInputField Hana", "tap 変更する");
		Run("call Profile.openChangeSelfIntroduction", "type _objInputField 毎日遊んでいます", "tap 変更する");
		Run("tap _objBackButton/_objBackButton", "tap _button/_target#4");

		Assert.Equal(new[] { "Hana" }, Texts("_objName"));
		Assert.Equal(new[] { "毎日遊んでいます" }, Texts("_objSelfIntroduction1"));
		Assert.Equal(new[] { "1人" }, Texts("_objFriend"));
	}

	[Fact]
	public void ReceivedPresentsLeaveTheListForTheHistory()
	{
		Run("call Home.changeScenePresent");
		Assert.Equal(new[] { "スタミナドリンク", "サキ" }, Texts("_title"));

		Run("tap _receiveButton");
		Assert.True(Shows("「スタミナドリンク」×2を受け取りました"));

		Run("tap OK");
		Assert.Equal(new[] { "サキ" }, Texts("_title"));

		Run("call Present.bulkReceivingPresent");
		Assert.Empty(Texts("_title"));

		Run("call Present.getPresentHistoryListApi");
		Assert.Equal(new[] { "サキ", "スタミナドリンク", "木の剣" }, Texts("_title"));
		Assert.All(Texts("_receiveButtonText"), t => Assert.Equal("受け取り済", t));
	}

	[Fact]
	public void ReceiptIsKeptForTheNextVisit()
	{
		Run("call Home.changeScenePresent", "tap _receiveButton#2", "tap OK", "call MainMenu.changeSceneHome", "call Home.changeScenePresent");
		Assert.Equal(new[] { "スタミナドリンク" }, Texts("_title"));

		Run("call Present.getPresentHistoryListApi");
		Assert.Equal(new[] { "サキ", "木の剣" }, Texts("_title"));
	}

	[Fact]
	public void ReceivedMissionRewardsClearTheirMissions()
	{
		Run("call Home.changeSceneMission");
		Assert.Equal(3, Texts("buttonText").Count(t => t == "受け取り"));

		Run("tap acceptButton");
		Assert.True(Shows("ミッションの報酬を受け取りました"));
		Assert.Equal(2, Texts("buttonText").Count(t => t == "受け取り"));

		Run("tap OK", "tap receiveAllButton", "tap OK");
		Assert.Equal(0, Texts("buttonText").Count(t => t == "受け取り"));
		Assert.Equal(new[] { "1/3" }, Texts("progressText"));
	}

	[Fact]
	public void MissionRewardsAreReceivedWithNoViewListening()
	{
		var model = new Torrenia.Fc.Mission.MissionModel();
		Exception error = null;
		bool done = false;
		model.ReceiveRewardRequest(2).Subscribe(_ => { }, e => error = e, () => done = true);
		Run("wait 10");
		Assert.Null(error);
		Assert.True(done);

		done = false;
		model.ReceiveAllRewardRequest().Subscribe(_ => { }, e => error = e, () => done = true);
		Run("wait 10");
		Assert.Null(error);
		Assert.True(done);
	}

	[Fact]
	public void HelpShowsACategorysEntriesAndAnEntrysDetail()
	{
		Run("call MainMenu.changeSceneMenu", "tap _button/_target#6");
		Assert.Equal(new[] { "ゲームの遊び方", "フレンド" }, Texts("buttonNameText").Take(2));
		Assert.Equal(new[] { "ホーム", "クエスト" }, Texts("buttonNameText").Skip(2));

		Run("tap titleHelpScrollView/content/itemPrefab(Clone)/button#2");
		Assert.Equal(new[] { "フレンド申請", "フレンド解除" }, Texts("buttonNameText").Skip(2));

		Run("tap parentList1/prefab(Clone)/button");
		Assert.True(Shows("フレンドリストの解除ボタンで解除できます"));
	}

	[Fact]
	public void SupportShowsTheQuestionsAndEachTappedQuestionsAnswer()
	{
		Run("call MainMenu.changeSceneMenu", "tap _button/_target#5");
		Assert.Equal(new[] { "データを引き継ぐには？", "スタミナはいつ回復しますか？", "フレンドを増やすには？" }, Texts("_buttonText"));

		Run("call CreateWidthLongButton#2.clickEvent");
		Assert.Equal(new[] { "スタミナは時間とともに回復します" }, Texts("Text(Clone)"));

		Run("tap 閉じる", "call CreateWidthLongButton#1.clickEvent");
		Assert.Equal(new[] { "タイトル画面のデータ引き継ぎからIDと引", "き継ぎコードを入力してください" }, Texts("Text(Clone)"));

		Run("tap 閉じる", "tap _objBackButton/_objBackButton");
		Assert.Equal(SceneManager.Scenes.Menu, SceneManager.Instance._currentScene);
	}

	[Fact]
	public void AQuestionNotInTheFaqTableOpensNoAnswer()
	{
		var faq = new FaqManager();
		Assert.NotEmpty(faq.createNodeInfoListDetail("スタミナはいつ回復しますか？")._nodeInfoList);
		Assert.Empty(faq.createNodeInfoListDetail("ガチャの確率は？")._nodeInfoList);
	}
}
