/*
 * Shows one assist team as thumbnails in a popup. setPopupAssistDeckView picks the team by the
 * model's selected assist team number, then fills the main character icon and the assist icons.
 * The open and close methods drive the animation, popup camera and touch blocker, and closing also
 * destroys the thumbnails.
 */
using Extensions;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace Torrenia.Fc.MatchingBattle
{
	public class AssistDeckView : MonoBehaviour
	{
		[SerializeField]
		MatchingDeckThumbnail _mainCharaIcon;
		[SerializeField]
		List<MatchingDeckThumbnail> _assistDeckIconList;
		[SerializeField]
		Image _objTouchProtection;
		[SerializeField]
		ButtonEx _cancelButton;

		[SerializeField]
		ButtonEx _decideButton;
		[SerializeField]
		Animator _animator;

		[SerializeField]
		Camera _popupCamera;

		[SerializeField]
		Image _LeaderImage;

		MatchingBattleDeckModel _deckModel;
		/// <summary>
		/// This is never assigned, so it keeps the default 0, and the leader mark shows only when
		/// the main character's deck order number is 0.
		/// </summary>
		readonly int _mainDeckLeaderNum;

		List<MatchingDeckThumbnail> _thumbnailList = new List<MatchingDeckThumbnail>();

		public ButtonEx _CancelButton 
		{
			get
			{
				return _cancelButton;
			}
		}

		public ButtonEx _DecideButton
		{
			get
			{
				return _decideButton;
			}
		}

		public void setPopupAssistDeckView(MatchingDeckParam mainChara, MatchingBattleDeckModel model)
		{
			_deckModel = model;
			var deckList = _deckModel._matchingDeckList[_deckModel._nowSelectAssistTeamNumber];
			setAssistDeckViewData(mainChara, deckList);
		}

		void setAssistDeckViewData(MatchingDeckParam mainChara, List<MatchingDeckParam> deckList)
		{
			// The list is rebuilt on each call with the main icon first and the assist icons after
			// it; closing destroys every thumbnail it holds.
			_thumbnailList.Clear();
			_LeaderImage.enabled = mainChara._deckOrderNumber == _mainDeckLeaderNum;
			_mainCharaIcon.setModel(_deckModel);
			_mainCharaIcon.initialize(mainChara);
			_mainCharaIcon.setAssistDeckMainAction();
			_thumbnailList.Add(_mainCharaIcon);
			int orderCount = 0;
			using(List<MatchingDeckThumbnail>.Enumerator enumerator = _assistDeckIconList.GetEnumerator())
			{
				while(enumerator.MoveNext())
				{
					var oneIcon = enumerator.Current;
					oneIcon.setModel(_deckModel);
					// Icons take deck entries by position, so the team list must be at least as
					// long as the icon list.
					oneIcon.initialize(deckList[orderCount]);
					oneIcon.setAssistDeckAction();
					_thumbnailList.Add(oneIcon);
					orderCount++;
				}
			}
		}

		public void startOpenAnimation()
		{
			openAssistDeckPopupAnimation();
		}

		private void openAssistDeckPopupAnimation()
		{
			AnimatorStateInfo currentState = _animator.GetCurrentAnimatorStateInfo(0);
			this.cameraActiveOn();
			_objTouchProtection.enabled = true;
			SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_021);
			// The open animation starts only from the closed or default state, so an open popup is
			// not restarted.
			if(currentState.IsName("AnimationClose") || currentState.IsName("Default"))
			{
				
				_animator.CrossFade("AnimationOpen", 0f);
			}
		}

		public void startCloseAnimation()
		{
			this.StartCoroutine(closeAssistDeckPopupAnimation());
		}

		private IEnumerator closeAssistDeckPopupAnimation()
		{
			AnimatorStateInfo currentState = _animator.GetCurrentAnimatorStateInfo(0);
			if(currentState.IsName("AnimationOpen"))
			{
				_animator.CrossFade("AnimationClose", 0f);
			}
			// Thumbnails are destroyed right after the close animation starts, not after it ends.
			for(int count = 0; _thumbnailList.Count > count; count++)
			{
				_thumbnailList[count].thumbnailDestroy();
			}
			yield return this.StartCoroutine(waitAnimation());
			this.cameraActiveOff();
			_objTouchProtection.enabled = false;
			yield break;
		}

		private void cameraActiveOn()
		{
			if(_popupCamera != null)
			{
				_popupCamera.gameObject.SetActive(true);
			}
			else
			{
				Lg.d("カメラがセットされていません");
			}
		}

		private void cameraActiveOff()
		{
			if(_popupCamera != null)
			{
				_popupCamera.gameObject.SetActive(false);
			}
			else
			{
				Lg.d("カメラがセットされていません");
			}
		}

		private IEnumerator waitAnimation()
		{
			// Waits at least one frame, then until the current state's normalized time reaches 1,
			// before the camera and touch blocker are turned off.
			do
			{
				yield return null;
			}
			while(isPlayAnimation());
			yield break;
		}

		private bool isPlayAnimation()
		{
			return _animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f;
		}
	}
}
