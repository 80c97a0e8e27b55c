// Stand-in for UniRx's UnityUIComponentExtensions/UnityEventExtensions: a UnityEvent as an observable.
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UniRx
{
	public static class UnityEventExtensions
	{
		public static IObservable<Unit> AsObservable(this UnityEvent unityEvent)
		{
			return Observable.Create<Unit>(observer =>
			{
				UnityAction handler = () => observer.OnNext(Unit.Default);
				unityEvent.AddListener(handler);
				return Disposable.Create(() => unityEvent.RemoveListener(handler));
			});
		}

		/// <summary>Gives Unit on each click of the button.</summary>
		public static IObservable<Unit> OnClickAsObservable(this Button button)
		{
			return button.onClick.AsObservable();
		}
	}
}
