// Stand-in for UniRx.Triggers.ObservableUpdateTrigger: a hidden component that gives Unit at each of its Update.
using System;
using UnityEngine;

namespace UniRx.Triggers
{
	public class ObservableUpdateTrigger : MonoBehaviour
	{
		Subject<Unit> update;

		void Update()
		{
			if (update != null) update.OnNext(Unit.Default);
		}

		void OnDestroy()
		{
			if (update != null) update.OnCompleted();
		}

		public IObservable<Unit> UpdateAsObservable()
		{
			return update ?? (update = new Subject<Unit>());
		}
	}
}
