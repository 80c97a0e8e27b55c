/*
 * Plays a full-screen black fade in or out on this GameObject's Animator and lets the caller yield
 * until the clip ends. LoginBonusAnim uses it to darken the screen after an event popup and to
 * lighten it before the next panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Torrenia.Fc.LoginBonus
{
	[RequireComponent(typeof(Animator))]
	public class LoginBonusFeadManager : MonoBehaviour 
	{
		Animator				_animator;

		/// <summary>
		/// Fetched on first use and cached; RequireComponent keeps an Animator on the object.
		/// </summary>
		Animator				_GetAanimator
		{
			get
			{
				if (this._animator == null)
				{
					this._animator = this.gameObject.GetComponent<Animator>();
				}
				return this._animator;
			}
		}
		
		/// <summary>
		/// Starts the fead animation.
		/// </summary>
		/// <returns>The fead animation.</returns>
		public IEnumerator startFeadInAnimation()
		{
			this._GetAanimator.CrossFade("BlackFadeInAnimation" , 0);
			
			// The do-while yields at least one frame before testing, so the check runs after the
			// Animator has had a frame to apply the CrossFade.
			do
			{
				yield return null;
			}
			while (this.isPlayAnimation());
		}

		public IEnumerator startFeadOutAnimation()
		{
			// Waits 0.3 seconds before the fade out starts.
			yield return new WaitForSeconds(0.3f);
			
			this._GetAanimator.CrossFade("BlackFadeOutAnimation" , 0);
			
			do
			{
				yield return null;
			}
			while (this.isPlayAnimation());
		}
		

		/// <summary>
		/// 再生中かどうか
		/// </summary>
		/// <returns>The play animation.</returns>
		public bool isPlayAnimation()
		{
			// Normalized time goes from 0 to 1 over one pass of the layer 0 clip, so 0.4 returns
			// true and 1.0 or more returns false.
			return 1f > this._GetAanimator.GetCurrentAnimatorStateInfo(0).normalizedTime ? true : false;
		}

	}
}
