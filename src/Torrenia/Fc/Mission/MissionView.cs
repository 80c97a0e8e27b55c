/*
 * Top-level mission screen. It wires the present-box and receive-all buttons and calls the model's
 * UpdateMissionInfos every frame. It reacts to model events by refreshing the receive-all button,
 * opening the detail window or showing a reward-received popup. Initialize registers the popup's
 * button layout with the popup manager, under the name that ShowReceivedRewardPopup later opens.
 * The returned observable initializes the tab list, and through it the scroll list, only on
 * subscription.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System.Linq;
using Extensions;
using Torrenia.Fc;
using System.Collections.Generic;

namespace Torrenia.Fc.Mission
{
	public class MissionView : MonoBehaviour
	{
		[SerializeField]
		PopupManager popupManager;

		[SerializeField]
		GameObject popupViewRoot;

		[SerializeField]
		MissionListView missionListView;

		[SerializeField]
		ButtonExtension presentBoxButton;

		[SerializeField]
		ButtonExtension receiveAllButton;

		MissionModel missionModel;

		[SerializeField]
		GameObject missionDetailPrefab;

		MissionDetailView missionDetailView;

		public IObservable<Unit> Initialize(MissionModel missionModel)
		{
			this.missionModel = missionModel;

			presentBoxButton.Button.OnClickAsObservable ().Subscribe (_ => {
				TransitionPresentBox();
			}).AddTo (this);
			receiveAllButton.Button.OnClickAsObservable ().Subscribe (_ => {
				AllRewardReceive ();
			}).AddTo (this);

			// The model is asked to refresh its mission infos on every frame for as long as this
			// view exists.
			Observable.EveryUpdate().Subscribe(_ =>{
				this.missionModel.UpdateMissionInfos ();
			}).AddTo (this);

			this.missionModel.OnUpdateMissionAsObservable ().Subscribe (x => {
				OnUpdateMission(x);
			}).AddTo (this);
			this.missionModel.OpenMissionDetailAsObservable ().Subscribe (x => {
				OpneMissionDetailView(x);
			}).AddTo (this);
			this.missionModel.OnReceivedRewardAsObservable().Subscribe(_ => {
				ShowReceivedRewardPopup ();
			}).AddTo (this);

			// InitPopup must run before any reward popup opens, because it registers the layout
			// that ShowReceivedRewardPopup opens by name.
			InitPopup ();
			UpdateReceiveAllButton ();

			var parameters = new IObservable<Unit>[]{
				Observable.Defer(() => missionListView.Initialize(missionModel))
			};

			return Observable.WhenAll(parameters)
				.AsUnitObservable();
		}

		void InitPopup(){
			popupManager.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);

			List<PopupButtonModel> buttonList = new List<PopupButtonModel>();
			PopupButtonModelList popupButtonModelList = new PopupButtonModelList();
			buttonList.Add(new PopupButtonModel("OK", "btn_on", popupManager.closeAnimetion));
			// This key must match the name passed to openAnimetion in ShowReceivedRewardPopup.
			popupButtonModelList.setModel("MissionRewardReceive", "報酬受け取り", buttonList, null);
			List<PopupButtonModelList> popupButtonModelListList = new List<PopupButtonModelList>();
			popupButtonModelListList.Add(popupButtonModelList);

			popupManager.setButtonModelList(popupButtonModelListList);
		}

		void ShowReceivedRewardPopup(){
			// The first entry is an empty line above the two message lines.
			var textList = new List<string>{
				string.Empty,
				"ミッションの報酬を受け取りました",
				"報酬はプレゼントに送られました"
			};

			NodeInfoList nodeInfoList = new NodeInfoList();
			foreach (var text in textList) {
				// Each line becomes its own centred text node at font size 30.
				var paramDict = new Dictionary<string, object> {
					{"text",text},
					{"alignment","center"},
					{"fontSize",30}
				};
				var createTextModel = new CreateTextModel ();
				createTextModel.DeSerialize (paramDict);
				var nodeInfo = new NodeInfo ();
				nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.POPUP_TEXT_VIEW;
				NodeInfo.NodeData nodeData = new NodeInfo.NodeData ();
				nodeData._data = createTextModel;
				nodeData._prfabName = DefsClient.NodeDataPrefabPaths.TEXT;
				nodeInfo._nodeDataList.Add (nodeData);
				nodeInfoList._nodeInfoList.Add (nodeInfo);
				// This sits inside the loop, so the coroutine is started once per text line, three
				// times per popup.
				StartCoroutine(SceneManager.Instance.userInformationApi());
			}
			StartCoroutine (popupManager.openAnimetion("MissionRewardReceive", nodeInfoList, false));
		}

		void AllRewardReceive(){
			missionModel.ReceiveAllRewardRequest ().Subscribe ().AddTo (this);
		}

		void UpdateReceiveAllButton(){
			// The button is enabled only when at least one current mission is in Receive status;
			// an empty list disables it.
			var active = missionModel.CurrentMissionInfos.Any (x => x.Status == MissionInfo.MissionStatus.Receive);
			receiveAllButton.Button.interactable = active;
		}

		void TransitionPresentBox(){
			SceneManager.Instance.pushScene (SceneManager.Scenes.Present);
		}

		void OnUpdateMission(MissionInfo[] missionInfos){
			UpdateReceiveAllButton ();
		}

		void OpneMissionDetailView(MissionInfo missionInfo){
			// The detail view is instantiated and initialized on first use, then reused for later
			// missions.
			if (missionDetailView == null) {
				missionDetailView = UnityUtility.Instantiate<MissionDetailView> (popupViewRoot, missionDetailPrefab, false);
				missionDetailView.Initialize (missionModel);
			}
			missionDetailView.Open (missionInfo);
		}
	}
}
