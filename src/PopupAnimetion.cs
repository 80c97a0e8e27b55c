using System;
using System.Collections;
using UnityEngine;

//ポップアップの開閉アニメーション
public class PopupAnimetion : MonoBehaviour
{
	[SerializeField]
	private Animator _animator;

	public void startOpenAnimation()
	{
		// Only from the closed or default state, so a repeated call does not restart it.
		var animatorState = _animator.GetCurrentAnimatorStateInfo(0);
		if(animatorState.IsName("AnimationClose") || animatorState.IsName("Default")){
			_animator.CrossFade("AnimationOpen", 0);
		}
	}

	/// <summary>
	/// onClose gets the length in seconds of the close clip, a frame after it starts.
	/// </summary>
	public void startCloseAnimation(Action<float> onClose)
	{
		StartCoroutine(closeAnimation(onClose));
	}

	IEnumerator closeAnimation(Action<float> onClose)
	{
		if(_animator.GetCurrentAnimatorStateInfo(0).IsName("AnimationOpen")){
			_animator.CrossFade("AnimationClose", 0);
		}
		yield return null;
		if(onClose != null){
			onClose(_animator.GetCurrentAnimatorStateInfo(0).length);
		}
	}
}
