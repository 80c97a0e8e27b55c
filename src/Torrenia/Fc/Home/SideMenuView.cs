/*
 * Home's side menu: the notice, present, friend and mission buttons, the notice badge and the
 * slide-in animation. Home hands each button its action and plays the animation when it opens.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UniRx;

namespace Torrenia.Fc.Home {
	public class SideMenuView : MonoBehaviour {

		[SerializeField]
		private Button _infoButton;
		[SerializeField]
		private Button _presentButton;
		[SerializeField]
		private Button _friendButton;
		[SerializeField]
		private Button _missionButton;
		[SerializeField]
		private GameObject _infoBadge;
		[SerializeField]
		private Animator _animator;

		public void SetInfoButtonAction(UnityAction action){
			this._infoButton.onClick.AddListener(action);
		}

		public void SetPresentButtonAction(UnityAction action){
			this._presentButton.onClick.AddListener(action);
		}

		public void SetFriendButtonAction(UnityAction action){
			this._friendButton.onClick.AddListener(action);
		}

		public void SetMissionButtonAction(UnityAction action){
			this._missionButton.onClick.AddListener(action);
		}

		/// <summary>
		/// The badge shows while a notice is unread.
		/// </summary>
		public void SetInfoBadgeText(bool isUnread){
			this._infoBadge.SetActive(isUnread);
		}

		/// <summary>
		/// Starts the slide-in when subscribed and completes at once.
		/// </summary>
		public IObservable<UniRx.Unit> PlayAnimation(){
			return Observable.Defer(() => {
				this._animator.CrossFade("MoveInSide", 0f);
				return Observable.ReturnUnit();
			});
		}
	}
}
