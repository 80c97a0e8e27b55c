/*
 * Fades the screen in and out with Animator triggers and runs an optional callback when each fade
 * completes; StartFadeIn first opens the panel through BattleGUIMgr if it is inactive.
 */
using System;
using UnityEngine;

namespace DalsaVio
{
	public class FadeInOutPanel : BattleGUIBase
	{

		[SerializeField]
		private Animator _anim ;

		//Animatorで制御してます。

		private Action fadeInCallBack, fadeOutCallBack;

		public void StartFadeIn(Action callBack = null)
		{
			if (!gameObject.activeSelf)
			{
				SingletonMonoBehaviour<BattleGUIMgr>.Instance.open<FadeInOutPanel>();
			}

			// A later call replaces a pending callback, so only the latest one runs.
			this.fadeInCallBack = callBack;
			this._anim.SetTrigger("FadeIn");
		}

		public void StartFadeout(Action callBack = null)
		{
			this.fadeOutCallBack = callBack;
			this._anim.SetTrigger("FadeOut");
		}

		private void onFadeInComplete()
		{
			if (this.fadeInCallBack != null)
			{
				// The callback is cleared before it runs, so a repeated completion does not run it
				// twice.
				Action callBack = this.fadeInCallBack;
				this.fadeInCallBack = null;
				callBack();
			}
		}

		private void onFadeOutCompelte()
		{
			if (this.fadeOutCallBack != null)
			{
				// Unlike the fade-in handler, this runs the callback before clearing it;
				// afterwards FadeNone resets the Animator.
				this.fadeOutCallBack();
				this.fadeOutCallBack = null;
			}
			this._anim.SetTrigger("FadeNone");
		}


	}
}
