// Stand-in for UniRx's DisposableExtensions.AddTo: dispose with a collection, or when a GameObject is destroyed.
using System;
using System.Collections.Generic;
using UniRx.Triggers;
using UnityEngine;

namespace UniRx
{
	public static class DisposableExtensions
	{
		public static T AddTo<T>(this T disposable, ICollection<IDisposable> container) where T : IDisposable
		{
			container.Add(disposable);
			return disposable;
		}

		/// <summary>Disposes when the GameObject is destroyed (at once if it already is).</summary>
		public static T AddTo<T>(this T disposable, GameObject gameObject) where T : IDisposable
		{
			if (gameObject == null)
			{
				disposable.Dispose();
				return disposable;
			}
			ObservableDestroyTrigger.Get(gameObject).AddDisposableOnDestroy(disposable);
			return disposable;
		}

		public static T AddTo<T>(this T disposable, Component component) where T : IDisposable
		{
			return disposable.AddTo(component == null ? null : component.gameObject);
		}
	}
}
