/*
 * Shows one mission in a popup: its title, hint, reward slots, a time-limit label and an accept
 * button whose look and visibility follow the mission status. Initialize must run once before
 * Open, since it creates the reward view list and wires the buttons, the model's update stream and
 * a per-frame timer refresh to this object's lifetime. Open fills the popup and raises a touch
 * blocker, and Close plays the close animation and lowers the blocker afterwards. Accepting either
 * jumps to the mission's scene or claims its reward and then closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UniRx;
using Extensions;

namespace Torrenia.Fc.Mission
{
	public class MissionDetailView : MonoBehaviour
	{
		[SerializeField]
		private Text headerText;
		[SerializeField]
		private Text hintText;

		[SerializeField]
		private GameObject rewardItemViewPrefab;
		[SerializeField]
		private GameObject[] rewardItemRoot;

		[SerializeField]
		private ButtonExtension acceptButton;
		[SerializeField]
		private ButtonExtension closeButton;

		[SerializeField]
		private Text timeLimiteText;

		[SerializeField]
		private GameObject touchBlock;

		[SerializeField]
		private float footerButtonOffset;
		[SerializeField]
		private Sprite challengeButtonSprite;
		[SerializeField]
		private Sprite receiveButtonSprite;
		[SerializeField]
		private PopupAnimetion popupAnimation;
		private List<RewardItemView> rewardItemViews;

		private MissionInfo missionInfo;
		private MissionModel missionModel;

		/// <summary>
		/// Returns an already completed stream, so callers can yield on it alongside other setup
		/// steps. Each subscription is tied to this component through AddTo and ends when it is
		/// destroyed.
		/// </summary>
		public IObservable<Unit> Initialize(MissionModel missionModel)
		{
			this.missionModel = missionModel;

			this.acceptButton.Button.OnClickAsObservable().Subscribe(_ => this.OnAcceptButton()).AddTo(this);
			this.closeButton.Button.OnClickAsObservable().Subscribe(_ => this.Close()).AddTo(this);
			missionModel.OnUpdateMissionAsObservable().Subscribe(x => this.OnUpdateMission(x)).AddTo(this);

			this.rewardItemViews = new List<RewardItemView>();

			// Refreshes the countdown label every frame, and before any Open the label is simply
			// hidden.
			Observable.EveryUpdate().Subscribe(_ => this.UpdateTimeLimitText()).AddTo(this);

			return Observable.ReturnUnit();
		}

		public void Open(MissionInfo missionInfo)
		{
			this.missionInfo = missionInfo;
			UnityUtility.SetActive(this.gameObject, true);

			this.headerText.text = missionInfo.Title;
			this.hintText.text = missionInfo.Hint;

			// Reward views are created lazily and reused, so only slots beyond those already built
			// are instantiated. With 3 rewards on the first Open and 2 on the next, three views
			// exist, none are added, and the third is hidden. Each slot index needs a matching
			// entry in rewardItemRoot.
			for (int i = this.rewardItemViews.Count; i < missionInfo.RewardInfos.Length; i++)
			{
				var rewardItemView = UnityUtility.Instantiate<RewardItemView>(this.rewardItemRoot[i], this.rewardItemViewPrefab);
				rewardItemView.Initialize();
				this.rewardItemViews.Add(rewardItemView);
			}

			// Hide every view first so slots left over from a mission with more rewards do not
			// stay visible.
			for (int i = 0; i < this.rewardItemViews.Count; i++)
			{
				UnityUtility.SetActive(this.rewardItemViews[i].gameObject, false);
			}

			for (int i = 0; i < missionInfo.RewardInfos.Length; i++)
			{
				this.rewardItemViews[i].SetRewardInfo(missionInfo.RewardInfos[i]);
				UnityUtility.SetActive(this.rewardItemViews[i].gameObject, true);
			}

			switch (missionInfo.Status)
			{
				case MissionInfo.MissionStatus.Progress:
					this.acceptButton.ButtonImage.sprite = this.challengeButtonSprite;
					this.acceptButton.ButtonText.text = "挑戦";
					break;
				case MissionInfo.MissionStatus.Receive:
					this.acceptButton.ButtonImage.sprite = this.receiveButtonSprite;
					this.acceptButton.ButtonText.text = "受け取り";
					break;
				case MissionInfo.MissionStatus.Clear:
					this.acceptButton.ButtonImage.sprite = null;
					this.acceptButton.ButtonText.text = string.Empty;
					break;
			}

			// A Progress mission gets an accept button only when it has a transition target, while
			// Receive always shows it and Clear never does.
			bool needsActive = true;
			switch (missionInfo.Status)
			{
				case  MissionInfo.MissionStatus.Progress:
					needsActive = missionInfo.IsTransitionEnable();
					break;
				case MissionInfo.MissionStatus.Receive:
					needsActive = true;
					break;
				case MissionInfo.MissionStatus.Clear:
					needsActive = false;
					break;
			}

			UnityUtility.SetActive(this.acceptButton.gameObject, needsActive);

			// With the accept button shown, the close button moves to the configured offset; when
			// it is alone it sits at x = 0.
			float closeButtonLocalPositionX = needsActive ? this.footerButtonOffset : 0;
			this.closeButton.transform.localPosition = this.closeButton.transform.localPosition.SetX(closeButtonLocalPositionX);

			UnityUtility.SetActive(this.touchBlock.gameObject, true);
			this.popupAnimation.startOpenAnimation();
		}

		public void Close()
		{
			// The animation callback supplies its length in seconds, and the touch blocker is
			// lowered only after that wait.
			this.popupAnimation.startCloseAnimation(x => StartCoroutine(this.WaitFinishCloseAnimetion(x)));
		}

		private void OnUpdateMission(MissionInfo[] missionInfos)
		{
			// Closes the popup when a refreshed list no longer holds the shown mission, for
			// instance after the model drops it as expired.
			if (this.missionInfo != null && missionInfos.All(x => x.Id != this.missionInfo.Id))
			{
				this.Close();
			}
		}

		private void UpdateTimeLimitText()
		{
			// The label stays empty and hidden when nothing has been opened or the model returns
			// no limit text.
			var text = string.Empty;
			if (this.missionInfo != null)
			{
				text = this.missionModel.GetLimitTimeText(this.missionInfo);
			}
			this.timeLimiteText.text = text;
			UnityUtility.SetActive(this.timeLimiteText.gameObject, !string.IsNullOrEmpty(text));
		}

		private IEnumerator WaitFinishCloseAnimetion(float length)
		{
			yield return new WaitForSeconds(length);
			UnityUtility.SetActive(this.touchBlock.gameObject, false);
		}

		private void OnAcceptButton()
		{
			// Status never changes on a MissionInfo, so at most one branch runs. The reward path
			// closes the popup once the request coroutine finishes.
			if ((this.missionInfo.Status == MissionInfo.MissionStatus.Progress))
			{
				this.missionModel.TransitionMission(this.missionInfo);
			}
			if ((this.missionInfo.Status == MissionInfo.MissionStatus.Receive))
			{
				this.missionModel.ReceiveRewardRequest(this.missionInfo.Id).Subscribe(_ => this.Close()).AddTo(this);
			}
		}
	}
}
