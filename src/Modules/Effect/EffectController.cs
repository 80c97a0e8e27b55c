using System;
using UniRx;
using UnityEngine;

namespace Modules.Effect
{
	/// <summary>
	/// Plays a named state of the Animator on its object. Play's observable emits once the state has run to its end
	/// (again and again while Loop is set, ending at the first end after Loop is cleared); Pause holds it where it is.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class EffectController : MonoBehaviour
	{
		private Animator animator;
		private Subject<Unit> playing;
		private IDisposable playDisposable;
		private readonly Subject<string> onAnimEvent = new Subject<string>();

		public bool Loop { get; set; }

		public bool Pause { get; set; }

		public bool IsPlaying
		{
			get { return playing != null; }
		}

		public IObservable<Unit> Play(string stateName)
		{
			Stop();
			if (animator == null)
			{
				animator = GetComponent<Animator>();
			}
			var subject = new Subject<Unit>();
			playing = subject;
			animator.Play(stateName, 0, 0f);
			playDisposable = Observable.EveryUpdate()
				.Where(_ => !Pause && animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
				.Subscribe(_ =>
				{
					if (Loop)
					{
						animator.Play(stateName, 0, 0f);
						return;
					}
					Stop();
					subject.OnNext(Unit.Default);
					subject.OnCompleted();
				});
			return subject;
		}

		/// <summary>
		/// Ends the current play; its observable never emits.
		/// </summary>
		public void Stop()
		{
			if (playDisposable != null)
			{
				playDisposable.Dispose();
				playDisposable = null;
			}
			playing = null;
		}

		/// <summary>
		/// The names sent by the animation's events.
		/// </summary>
		public IObservable<string> OnAnimEventAsObservable()
		{
			return onAnimEvent;
		}

		// Called by the animation clip's events.
		private void OnAnimEvent(string eventName)
		{
			onAnimEvent.OnNext(eventName);
		}

		private void OnDestroy()
		{
			Stop();
		}
	}
}
