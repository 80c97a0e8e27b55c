/*
 * Virtual scroll list of missions whose rows come from the model's selected mission infos, read
 * again on every access to Contents. Initialize passes the model to each row as it is created,
 * toggles the empty-list text, and rebuilds the rows whenever the selected mission type changes.
 */
using System;
using UnityEngine.UI;
using Modules.UI.VirtualScroll;
using UnityEngine;
using UniRx;
using Extensions;

namespace Torrenia.Fc.Mission
{
	public class MissionScrollView : VirtualScroll<MissionInfo>
	{
		protected override MissionInfo[] Contents { get { return missionModel.GetSelectionMissionInfos (); } }

		[SerializeField]
		Text emptyContentsText;

		MissionModel missionModel;
		
		public IObservable<Unit> Initialize(MissionModel missionModel)
		{
			this.missionModel = missionModel;
			this.missionModel.OnUpdateMissionTypeAsObservable ().Subscribe (x => {
				UnityUtility.SetActive (emptyContentsText.gameObject, Contents.IsEmpty ());
				UpdateContents ().Subscribe ().AddTo (this);
			}).AddTo (this);

			OnCreateItemAsObservable ().Subscribe (x => {
				var missionScrollItemView = UnityUtility.GetComponent<MissionScrollItemView> (x);
				missionScrollItemView.SetModel (missionModel);
			}).AddTo (this);

			UnityUtility.SetActive (emptyContentsText.gameObject, Contents.IsEmpty ());

			return SetupContents();
		}
	}
}
