namespace Modules.Effect
{
	using System;
	using System.Collections;
	using UniRx;
	using UnityEngine;

	/// <summary>
	/// Plays a named state of the effect's animator and reports when it has run to its end.
	/// Every controller registers with Torrenia.Fc.EffectManager, which pauses, resumes and stops them all.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class EffectController : MonoBehaviour
	{
		private Animator animator;
		private string playingState;
		private readonly Subject<string> onAnimEvent = new Subject<string>();

		/// <summary>While true a play does not end.</summary>
		public bool Pause { get; set; }

		public bool IsPlaying
		{
			get
			{
				if (playingState == null)
				{
					return false;
				}
				var info = animator.GetCurrentAnimatorStateInfo(0);
				return Pause || (info.IsName(playingState) && info.normalizedTime < 1f);
			}
		}

		private void Awake()
		{
			animator = GetComponent<Animator>();
			Torrenia.Fc.EffectManager.Register(this);
		}

		/// <summary>
		/// Shows the effect and starts the state at once; the stream ends when the state has played
		/// through or the effect is stopped.
		/// </summary>
		public IObservable<Unit> Play(string stateName)
		{
			gameObject.SetActive(true);
			playingState = stateName;
			animator.Play(stateName, 0, 0f);
			return Observable.FromCoroutine(() => WaitForEnd(stateName));
		}

		private IEnumerator WaitForEnd(string stateName)
		{
			// The animator enters the state on the next frame.
			yield return null;
			while (playingState == stateName && IsPlaying)
			{
				yield return null;
			}
		}

		public void Stop()
		{
			playingState = null;
			Pause = false;
		}

		/// <summary>Called by the animation clips' events.</summary>
		public void OnAnimEvent(string eventName)
		{
			onAnimEvent.OnNext(eventName);
		}

		public IObservable<string> OnAnimEventAsObservable()
		{
			return onAnimEvent;
		}
	}
}
