/*
 * Renders one reusable mission row in the virtual scroll list: title, progress bar and count,
 * cleared mark, reward thumbnails, time-limit text and an action button. The button's sprite,
 * label and visibility follow the mission status. Initialize sets up per-row subscriptions, and
 * the scroll view calls SetModel when it creates the row. UpdateContents then rebinds the row to
 * whatever mission it is given. The time-limit text refreshes every frame, and the action button
 * starts the mission or requests its reward depending on status.
 */
using UnityEngine;
using UnityEngine.UI;
using Modules.UI;
using UniRx;
using System;
using System.Collections.Generic;
using Extensions;

namespace Torrenia.Fc.Mission
{
	public class MissionScrollItemView : VirtualScrollItem<MissionInfo>
	{
		[SerializeField]
		Text titleText;

		[SerializeField]
		Text progressText;

		[SerializeField]
		Image clearImage;

		[SerializeField]
		ButtonExtension acceptButton;

		[SerializeField]
		ButtonExtension detailButton;

		[SerializeField]
		Text timeLimiteText;

		[SerializeField]
		GameObject[] rewardItemRoot;

		[SerializeField]
		GameObject rewardItemPrefab;

		[SerializeField]
		Slider progressBar;

		[SerializeField]
		Sprite challengeButtonSprite;

		[SerializeField]
		Sprite receiveButtonSprite;

		[SerializeField]
		float thumbnailSize = 80f;

		MissionInfo missionInfo;

		List<ThumbnailView> rewardItemThumbnails;

		MissionModel missionModel;

		Vector3 leftButtonPos  = Vector3.zero;
		Vector3 rightButtonPos = Vector3.zero;

		public override IObservable<Unit> Initialize()
		{
			rewardItemThumbnails = new List<ThumbnailView>();
			// This runs every frame until the row is destroyed, so the time-limit text stays
			// current without the list refreshing.
			Observable.EveryUpdate ().Subscribe (_ => {
				UpdateTimeLimitText ();
			}).AddTo (this);

			acceptButton.Button.OnClickAsObservable ().Subscribe (_ => {
				OnAcceptButton();
			}).AddTo (this);

			// The original positions are captured once, so the detail button can move into the
			// action button's slot when that button is hidden.
			leftButtonPos = detailButton.transform.localPosition;
			rightButtonPos = acceptButton.transform.localPosition;

			return Observable.ReturnUnit ();
		}

		public void SetModel(MissionModel model){
			// Only the first model is kept and the detail click is subscribed once, so repeated
			// calls do not stack handlers; the click uses whichever mission is bound at that
			// moment.
			if (missionModel == null) {
				missionModel = model;
				detailButton.Button.OnClickAsObservable ().Subscribe (_ => {
					missionModel.OpenMissionDetailWindow(missionInfo);
				}).AddTo (this);
			}
		}

		protected override void UpdateContents(MissionInfo missionInfo)
		{
			this.missionInfo = missionInfo;

			titleText.text = missionInfo.Title;
			// For example, Progress 3 and Required 5 give a bar value of 0.6 and the text "3/5".
			progressBar.value = (float)missionInfo.Progress / (float)missionInfo.Required;
			progressText.text = string.Format ("{0}/{1}", missionInfo.Progress, missionInfo.Required);
			// The count shows only while the mission is in Progress; the cleared image shows for
			// Receive and Clear.
			UnityUtility.SetActive (progressText.gameObject, missionInfo.Status == MissionInfo.MissionStatus.Progress);
			UnityUtility.SetActive (clearImage.gameObject, missionInfo.Status != MissionInfo.MissionStatus.Progress);

			// Thumbnails are only ever added, so the pool grows to the largest reward count seen.
			// Thumbnail i sits under rewardItemRoot[i]. A row first bound to 2 rewards and then to
			// 3 creates only index 2.
			for (int i = rewardItemThumbnails.Count; i < missionInfo.RewardInfos.Length; i++) {
				var thumbnailView = UnityUtility.Instantiate<ThumbnailView> (rewardItemRoot [i], rewardItemPrefab, false);
				thumbnailView.SetSize (thumbnailSize, thumbnailSize);
				rewardItemThumbnails.Add (thumbnailView);
			}
			// Everything is hidden first, and only the first RewardInfos.Length thumbnails are
			// shown again, so leftovers from a previous mission disappear.
			foreach (var thumbnail in rewardItemThumbnails) {
				UnityUtility.SetActive (thumbnail.gameObject, false);
			}
			for (int i = 0; i < missionInfo.RewardInfos.Length; i++) {
				var info = missionInfo.RewardInfos [i];
				switch (info.RewardType) {
				case MissionRewardInfo.MissionRewardType.Character:
					rewardItemThumbnails [i].SetThumbnail (ThumbnailType.Card, info.Id);
					break;
				case MissionRewardInfo.MissionRewardType.Item:
					rewardItemThumbnails [i].SetThumbnail (ThumbnailType.Item, info.Id);
					break;
				}
				// A reward type matching neither case keeps its earlier thumbnail image but is
				// still shown.
				UnityUtility.SetActive (rewardItemThumbnails [i].gameObject, true);
			}
			UpdateTimeLimitText ();

			switch (missionInfo.Status) {
			case MissionInfo.MissionStatus.Progress:
				acceptButton.ButtonImage.sprite = challengeButtonSprite;
				acceptButton.ButtonText.text = "挑戦";
				break;
			case MissionInfo.MissionStatus.Receive:
				acceptButton.ButtonImage.sprite = receiveButtonSprite;
				acceptButton.ButtonText.text = "受け取り";
				break;
			case MissionInfo.MissionStatus.Clear:
				acceptButton.ButtonImage.sprite = null;
				acceptButton.ButtonText.text = string.Empty;
				break;
			}

			bool isButtonEnable = true;
			switch (missionInfo.Status) {
			case MissionInfo.MissionStatus.Progress:
				// A mission in progress gets a button only when the model allows moving to it.
				isButtonEnable = missionInfo.IsTransitionEnable ();
				break;
			case MissionInfo.MissionStatus.Receive:
				isButtonEnable = true;
				break;
			case MissionInfo.MissionStatus.Clear:
				isButtonEnable = false;
				break;
			}

			UnityUtility.SetActive (acceptButton.gameObject, isButtonEnable);
			// When the action button is hidden, the detail button moves to the action button's
			// original right-hand position.
			detailButton.transform.localPosition = isButtonEnable ? leftButtonPos : rightButtonPos;
		}
		
		void OnAcceptButton(){
			// Clear has no case, so a click does nothing, and the button is hidden in that status
			// anyway.
			switch (missionInfo.Status) {
			case MissionInfo.MissionStatus.Progress:
				missionModel.TransitionMission (missionInfo);
				break;
			case MissionInfo.MissionStatus.Receive:
				missionModel.ReceiveRewardRequest (missionInfo.Id).Subscribe ().AddTo (this);
				break;
			}
		}

		void UpdateTimeLimitText(){
			string timeLimitText = string.Empty;
			// missionInfo is null until the first UpdateContents call, so the text stays empty and
			// hidden for an unbound row.
			if (missionInfo != null) {
				timeLimitText = missionModel.GetLimitTimeText (missionInfo);
			}
			timeLimiteText.text = timeLimitText;
			UnityUtility.SetActive (timeLimiteText.gameObject, !string.IsNullOrEmpty(timeLimitText));
		}
	}
}
