/*
 * Home's side menu: the notice, present, friend and mission buttons, the notice badge, and the
 * slide-in played when Home opens.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.Home {
	[RequireComponent(typeof(Animator))]
	public class SideMenuView : MonoBehaviour {

		[SerializeField]
		private ButtonExtension _infoButton;
		[SerializeField]
		private ButtonExtension _presentButton;
		[SerializeField]
		private ButtonExtension _friendButton;
		[SerializeField]
		private ButtonExtension _missionButton;
		[SerializeField]
		private GameObject _objInfoBadge;

		public void SetInfoButtonAction(UnityAction action){
			this._infoButton.Button.onClick.AddListener(action);
		}

		public void SetPresentButtonAction(UnityAction action){
			this._presentButton.Button.onClick.AddListener(action);
		}

		public void SetFriendButtonAction(UnityAction action){
			this._friendButton.Button.onClick.AddListener(action);
		}

		public void SetMissionButtonAction(UnityAction action){
			this._missionButton.Button.onClick.AddListener(action);
		}

		/// <summary>
		/// The badge on the notice button shows while a notice is unread.
		/// </summary>
		public void SetInfoBadgeText(bool isUnread){
			this._objInfoBadge.SetActive(isUnread);
		}

		/// <summary>
		/// Completes once the slide-in has played.
		/// </summary>
		public IObservable<Unit> PlayAnimation(){
			return Observable.FromCoroutine(this.playAnimation);
		}

		private IEnumerator playAnimation(){
			Animator animator = this.GetComponent<Animator>();
			animator.CrossFade("MoveInSide", 0f);
			yield return new WaitForSeconds(animator.GetCurrentAnimatorStateInfo(0).length);
		}
	}
}
