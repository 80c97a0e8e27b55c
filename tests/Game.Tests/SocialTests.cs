using System;
using System.IO;
using System.Linq;
using Torrenia.Fc;
using Torrenia.Fc.Chat;
using Torrenia.Fc.Circle;
using UniRx;
using UnityEngine;
using Xunit;

// The circle chat's stamps against the server stand-in on loopback.
[Collection("EngineLoop")]
public class SocialTests : IDisposable
{
	readonly string _folder = Path.Combine(Path.GetTempPath(), "social-tests-" + Guid.NewGuid().ToString("N"));
	readonly GameServer _server;
	readonly string _data;

	public SocialTests()
	{
		EngineLoop.Reset();
		Application.persistentDataPath = _folder;
		string data = _data = Path.Combine(_folder, "data");
		Directory.CreateDirectory(data);
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data")))
			File.Copy(file, Path.Combine(data, Path.GetFileName(file)));
		File.WriteAllText(Path.Combine(data, "GET_STAMP_LIST.json"), "{\"stamp_group_list\":[{\"group_id\":2,\"asset_path\":\"\",\"stamp_list\":[5,6,7]}]}");
		_server = new GameServer(data, null);
		Defs.SERVER = _server.Start();
		new GameObject("Loading").AddComponent<Loading>();
		new GameObject("ApiManager").AddComponent<ApiManager>();
		new GameObject("CommonObject").AddComponent<CommonObject>();
		EngineLoop.Step();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		_server.Dispose();
		Directory.Delete(_folder, true);
	}

	[Fact]
	public void FetchedStampGroupIsKeptByItsIdAndItsStampsComeTwoARow()
	{
		var model = new ChatFunctionModel();
		model.initialize();
		bool done = false;
		model.FetchStampInfo().Subscribe(_ => { }, () => done = true);
		Assert.True(EngineLoop.RunUntil(() => done, 300));

		Assert.Null(model.getSelectStampGroupInformation(1));
		model.updateStampViewList(2);
		Assert.Equal(new[] { new[] { 5, 6 }, new[] { 7 } }, model.getStampInformationList().Select(row => row._StampInformations.Select(s => s._Id).ToArray()).ToArray());
	}

	[Fact]
	public void AcceptedInvitationMakesThePlayerAMemberAndLeadsToCircleHome()
	{
		File.WriteAllText(Path.Combine(_data, "CIRCLE_RECEIVE_INVITATION_EXE.json"), "{}");
		File.WriteAllText(Path.Combine(_data, "CIRCLE_DETAIL.json"), "{\"" + DefsJsonKey.Circle.CircleInfo.CIRCLE_INFO + "\":{\"" + DefsJsonKey.Circle.CircleInfo.CIRCLE_NAME + "\":\"Tea\"},\"" + DefsJsonKey.Circle.CircleInfo.CIRCLE_LEADER + "\":{}}");
		var model = new CircleSearchTopModel();
		ConfirmationExecutionPopupModel next = null;
		model.OnOpenConfirmationExecutionPopupAsObservable().Subscribe(x => next = x);
		var popUp = new GameObject("ConfirmationCirclePopUp").AddComponent<ConfirmationCirclePopUp>();
		popUp.initialize(model);
		var invitation = new System.Collections.Generic.Dictionary<string, object> { { DefsJsonKey.Circle.CircleInfo.CIRCLE_ID, 7 }, { DefsJsonKey.Circle.CircleInfo.CIRCLE_NAME, "Tea" } };
		model.openConfirmationCirclePopUp(new ConfirmationCirclePopUpInfo(new SearchCircleInfo(invitation, SearchCircleInfo.CircleInfoStatus.Solicitation), false));
		Assert.Contains(popUp.GetComponentsInChildren<UnityEngine.UI.Text>(true), t => t.text == "Tea");

		popUp.GetComponentsInChildren<ButtonEx>(true).Single(b => b.name == "_decideButton").onClick.Invoke();
		Assert.True(EngineLoop.RunUntil(() => next != null, 300));

		Assert.Equal(SceneManager.Scenes.CircleHome, next._NextScene);
		Assert.Equal(CircleInformationCache.CircleStatus.Affiliation, CircleInformationCache.getCacheCircleInformationStatus());
	}
}
