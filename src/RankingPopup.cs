/*
 * Shows the ranking popup. Opening turns on the popup camera and root object and fetches ranking
 * data through the view model's command. RankingListView then builds the list, and only after that
 * do the open animation and the touch-blocking image start. Closing plays the close animation and
 * turns the touch blocker off once that clip's length has elapsed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Extensions;
using Torrenia.Fc.UserBattle;

public class RankingPopup : MonoBehaviour
{
	[SerializeField]
	private Camera _objPopupCamera;

	[SerializeField]
	private Image _touchProtection;

	[SerializeField]
	private GameObject _objRankingPopup;

	/// <summary> Animatorコンポーネント </summary>
	[SerializeField]
	private Animator _animator;

	[SerializeField]
	private RankingListView ListView;

	/// <summary>
	/// 通知ポップアップを開く
	/// </summary>
	public void OpenRankingViewer(UserBattleViewModel vm)
	{
		_objPopupCamera.gameObject.SetActive(true);
		_objRankingPopup.SetActive(true);

		// ListView.Initialize runs only from the fetch's completion callback. RankingListView
		// invokes the given callback after every list rebuild, so openPop can run again on later
		// tab or range changes.
		StartCoroutine(vm.cmd.FetchUserBattleRankingInfo(() => 
		{
			this.ListView.Initialize(vm, () => 
			{
				this.openPop();
			});
		}));
	}

	private void openPop()
	{
		this._touchProtection.enabled = true;
		AnimatorStateInfo state = _animator.GetCurrentAnimatorStateInfo(0);
		// カメラが手前に来る
		if (state.IsName("AnimationClose") || state.IsName("Default"))
			_animator.CrossFade("AnimationOpen", 0.0f);
	}

	/// <summary>
	/// 通知ポップアップを閉じる
	/// キャンセルボタン
	/// </summary>
	public void cancelButton()
	{
		AnimatorStateInfo state = _animator.GetCurrentAnimatorStateInfo(0);
		// カメラが奥に行く
		if (state.IsName("AnimationOpen"))
		{
			_animator.CrossFade("AnimationClose", 0.0f);
			// The zero-length update makes the next state query report the close state, so the
			// touch blocker waits for that clip's length.
			_animator.Update(0.0f);
		}

		AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo(0);
		StartCoroutine(this.closeCameraAnimetion(stateInfo.length));
	}

	/// <summary>
	/// カメラのブロックを閉じる
	/// </summary>
	/// <param name="length"></param>
	/// <returns></returns>
	private IEnumerator closeCameraAnimetion(float length)
	{
		yield return new WaitForSeconds(length);

		if (this._touchProtection != null)
			this._touchProtection.enabled = false;
	}
}
