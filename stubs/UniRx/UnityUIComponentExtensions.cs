// Stand-in for UniRx's UnityUIComponentExtensions: a button's onClick as an observable.
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UniRx
{
	public static class UnityUIComponentExtensions
	{
		/// <summary>Gives Unit on each click of the button.</summary>
		public static IObservable<Unit> OnClickAsObservable(this Button button)
		{
			return Observable.Create<Unit>(observer =>
			{
				UnityAction handler = () => observer.OnNext(Unit.Default);
				button.onClick.AddListener(handler);
				return Disposable.Create(() => button.onClick.RemoveListener(handler));
			});
		}
	}
}
