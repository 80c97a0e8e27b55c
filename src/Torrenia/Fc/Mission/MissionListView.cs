/*
 * Drives the row of mission category tabs. Each tab gets its label and click handler from its
 * mission type, and a click asks the model to switch to that type. The model's type-change stream
 * then disables the selected tab. Initialize also hides the beginner, event and circle tabs when
 * the model has none of those missions, refreshes the scroll list whenever the model reports
 * updated missions, and returns an observable that initializes the scroll view on subscription.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Extensions;

namespace Torrenia.Fc.Mission
{
	public class MissionListView : MonoBehaviour
	{
		[SerializeField]
		MissionScrollView missionScrollView;

		[SerializeField]
		ButtonExtension beginnerTabButton;

		[SerializeField]
		ButtonExtension dailyTabButton;

		[SerializeField]
		ButtonExtension mainTabButton;

		[SerializeField]
		ButtonExtension eventTabButton;

		[SerializeField]
		ButtonExtension circleTabButton;

		MissionModel missionModel;

		public IObservable<Unit> Initialize(MissionModel missionModel)
		{
			this.missionModel = missionModel;
			// This runs before the subscriptions below, so the starting tab is marked directly
			// rather than through a type-change event.
			UpdateSelectionTab(this.missionModel.CurrentMissionType);

			beginnerTabButton.ButtonText.text = MissionType.Beginer.ToLabelName();
			beginnerTabButton.Button.OnClickAsObservable ().Subscribe (_ => {
				this.missionModel.UpdateMissionType( MissionType.Beginer );
			}).AddTo (this);
			dailyTabButton.ButtonText.text = MissionType.Daily.ToLabelName();
			dailyTabButton.Button.OnClickAsObservable ().Subscribe (_ => {
				this.missionModel.UpdateMissionType( MissionType.Daily );
			}).AddTo (this);
			mainTabButton.ButtonText.text = MissionType.Main.ToLabelName();
			mainTabButton.Button.OnClickAsObservable ().Subscribe (_ => {
				this.missionModel.UpdateMissionType( MissionType.Main );
			}).AddTo (this);
			eventTabButton.ButtonText.text = MissionType.Event.ToLabelName();
			eventTabButton.Button.OnClickAsObservable ().Subscribe (_ => {
				this.missionModel.UpdateMissionType( MissionType.Event );
			}).AddTo (this);
			circleTabButton.ButtonText.text = MissionType.Circle.ToLabelName();
			circleTabButton.Button.OnClickAsObservable ().Subscribe (_ => {
				this.missionModel.UpdateMissionType( MissionType.Circle );
			}).AddTo (this);

			// The daily and main tabs are never hidden here; only these three depend on whether
			// missions of that type exist.
			beginnerTabButton.gameObject.SetActive (this.missionModel.IsMissionExist (MissionType.Beginer));
			eventTabButton.gameObject.SetActive (this.missionModel.IsMissionExist (MissionType.Event));
			circleTabButton.gameObject.SetActive (this.missionModel.IsMissionExist (MissionType.Circle));

			this.missionModel.OnUpdateMissionAsObservable ().Subscribe (x => {
				OnUpdateMission(x);
			}).AddTo (this);
			this.missionModel.OnUpdateMissionTypeAsObservable ().Subscribe (x => {
				UpdateSelectionTab(x);
			}).AddTo (this);

			// Defer delays missionScrollView.Initialize until the returned observable is
			// subscribed, so a caller that never subscribes leaves the scroll view unset.
			var parameters = new IObservable<Unit>[]{
				Observable.Defer(() => missionScrollView.Initialize(missionModel))
			};

			return Observable.WhenAll(parameters)
				.AsUnitObservable();
		}

		void UpdateSelectionTab(MissionType type){
			var tabs = new ButtonExtension[]{
				beginnerTabButton,
				dailyTabButton,
				mainTabButton,
				eventTabButton,
				circleTabButton
			};
			foreach (var tab in tabs) {
				// Every tab is re-enabled first so the previously selected one becomes clickable
				// again; a type matching no case leaves all five enabled.
				tab.Button.interactable = true;
			}
			ButtonExtension current = null;
			switch (type){
			case MissionType.Beginer:
				current = beginnerTabButton;
				break;
			case MissionType.Daily:
				current = dailyTabButton;
				break;
			case MissionType.Main:
				current = mainTabButton;
				break;
			case MissionType.Event:
				current = eventTabButton;
				break;
			case MissionType.Circle:
				current = circleTabButton;
				break;
			}
			if (current != null) {
				current.Button.interactable = false;
			}
		}

		void OnUpdateMission(MissionInfo[] missionInfos){
			// The scroll view reads its rows from the model through its Contents property, so the
			// passed array is not forwarded.
			missionScrollView.UpdateContents ().Subscribe ().AddTo (this);
		}
	}
}
