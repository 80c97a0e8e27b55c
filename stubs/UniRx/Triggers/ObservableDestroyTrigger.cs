// Stand-in for UniRx.Triggers.ObservableDestroyTrigger: a hidden component whose OnDestroy disposes what
// AddTo gave it and signals OnDestroyAsObservable.
using System;
using UnityEngine;

namespace UniRx.Triggers
{
	public class ObservableDestroyTrigger : MonoBehaviour
	{
		bool calledDestroy;
		Subject<Unit> onDestroy;
		CompositeDisposable disposablesOnDestroy;

		internal static ObservableDestroyTrigger Get(GameObject gameObject)
		{
			var trigger = gameObject.GetComponent<ObservableDestroyTrigger>();
			return trigger == null ? gameObject.AddComponent<ObservableDestroyTrigger>() : trigger;
		}

		internal void AddDisposableOnDestroy(IDisposable disposable)
		{
			if (calledDestroy)
			{
				disposable.Dispose();
				return;
			}
			(disposablesOnDestroy ?? (disposablesOnDestroy = new CompositeDisposable())).Add(disposable);
		}

		void OnDestroy()
		{
			if (calledDestroy) return;
			calledDestroy = true;
			if (disposablesOnDestroy != null) disposablesOnDestroy.Dispose();
			if (onDestroy != null)
			{
				onDestroy.OnNext(Unit.Default);
				onDestroy.OnCompleted();
			}
		}

		/// <summary>Gives Unit when the GameObject is destroyed, then completes.</summary>
		public IObservable<Unit> OnDestroyAsObservable()
		{
			if (this == null || calledDestroy) return Observable.Return(Unit.Default);
			return onDestroy ?? (onDestroy = new Subject<Unit>());
		}
	}
}
