/*
 * Shows a full-screen fade panel with a loading indicator and hides them again by switching three
 * Animators between named states. fadeIn starts the fade only from FadeOut or Default, and fadeOut
 * only from FadeIn, so repeated calls leave a running fade alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeManager : MonoBehaviour
{
	/// インスペクタから設定する
	[SerializeField]
	private Animator _fadeAnimator;            

	/// インスペクタから設定する
	/// indicatingのアニメーター
	[SerializeField]
	private Animator _loadingAnimator;

	/// インスペクタから設定する
	/// indicatingのアニメーター
	[SerializeField]
	private Animator _loadingTextAnimator;

	/// インスペクタから設定する
	///FadePanel
	[SerializeField]
	private Image _objFadeImage;

	/// インスペクタから設定する
	/// indicating
	[SerializeField]
	private Image _objLoadingImage;

	/// フェードイン開始
	public float fadeIn()
	{
		this._objFadeImage.enabled = true;
		this._objLoadingImage.enabled = true;

		// Sampled before CrossFade, so the returned length is that of the state playing at call
		// time, not of FadeIn.
		var state = _fadeAnimator.GetCurrentAnimatorStateInfo(0);
		if (state.IsName("FadeOut")||state.IsName("Default"))
		{
			_fadeAnimator.CrossFade("FadeIn", 0f);

			_loadingAnimator.CrossFade("RotationAnimation01", 0f);
			_loadingTextAnimator.CrossFade("FadeAnimation", 0f);
		}

		return state.length;
	}

	/// フェードアウト開始
	public float fadeOut()
	{
		var state = _fadeAnimator.GetCurrentAnimatorStateInfo(0);

		if (state.IsName("FadeIn"))
		{
			_fadeAnimator.CrossFade("FadeOut", 0f);
			_loadingAnimator.CrossFade("StopRotation", 0f);
			_loadingTextAnimator.CrossFade("StopFadeAnimation", 0f);
			this._objLoadingImage.enabled = false;
		}

		return state.length;
	}

	private void fadeOutEndProcessing()
	{
		this._objFadeImage.enabled = false;
	}
}
