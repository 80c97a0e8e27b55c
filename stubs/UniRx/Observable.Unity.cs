// Stand-in for UniRx's Unity-bound Observable methods: coroutines, frames and yield instructions,
// all run on the engine stand-in's player loop through MainThreadDispatcher.
using System;
using System.Collections;
using UniRx.Triggers;
using UnityEngine;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
	public enum FrameCountType
	{
		Update,
	}

	public static partial class Observable
	{
		/// <summary>Runs the coroutine on the player loop; gives Unit when it ends (and at every yield if publishEveryYield).</summary>
		public static IObservable<Unit> FromCoroutine(Func<IEnumerator> coroutine, bool publishEveryYield = false)
		{
			return FromCoroutine<Unit>(observer => EndWithUnit(coroutine(), observer, publishEveryYield));
		}

		/// <summary>Runs the coroutine on the player loop; the coroutine itself sends to the observer.</summary>
		public static IObservable<T> FromCoroutine<T>(Func<IObserver<T>, IEnumerator> coroutine)
		{
			return Rx.Create<T>(observer =>
			{
				var cancel = new System.Reactive.Disposables.BooleanDisposable();
				var safeObserver = System.Reactive.Observer.Create<T>(
					x => { if (!cancel.IsDisposed) observer.OnNext(x); },
					ex => { if (!cancel.IsDisposed) observer.OnError(ex); },
					() => { if (!cancel.IsDisposed) observer.OnCompleted(); });
				MainThreadDispatcher.Instance.StartCoroutine(Cancellable(coroutine(safeObserver), safeObserver, cancel));
				return cancel;
			});
		}

		/// <summary>For each value, runs the coroutine the selector gives, one after another's start; Unit as each ends.</summary>
		public static IObservable<Unit> SelectMany<T>(this IObservable<T> source, Func<T, IEnumerator> selector)
		{
			return source.SelectMany(x => FromCoroutine(() => selector(x)));
		}

		public static IObservable<Unit> ToObservable(this IEnumerator coroutine, bool publishEveryYield = false)
		{
			return FromCoroutine(() => coroutine, publishEveryYield);
		}

		static IEnumerator EndWithUnit(IEnumerator coroutine, IObserver<Unit> observer, bool publishEveryYield)
		{
			while (coroutine.MoveNext())
			{
				if (publishEveryYield) observer.OnNext(Unit.Default);
				yield return coroutine.Current;
			}
			observer.OnNext(Unit.Default);
			observer.OnCompleted();
		}

		// Stops at the first step after cancel, and sends an exception of the coroutine to the observer.
		static IEnumerator Cancellable<T>(IEnumerator coroutine, IObserver<T> observer, System.Reactive.Disposables.BooleanDisposable cancel)
		{
			while (!cancel.IsDisposed)
			{
				try
				{
					if (!coroutine.MoveNext()) yield break;
				}
				catch (Exception ex)
				{
					observer.OnError(ex);
					yield break;
				}
				yield return coroutine.Current;
			}
		}

		public static ObservableYieldInstruction<T> ToYieldInstruction<T>(this IObservable<T> source)
		{
			return new ObservableYieldInstruction<T>(source, true);
		}

		public static ObservableYieldInstruction<T> ToYieldInstruction<T>(this IObservable<T> source, bool throwOnError)
		{
			return new ObservableYieldInstruction<T>(source, throwOnError);
		}

		/// <summary>Starts a coroutine on the player loop that ends when the source completes.</summary>
		public static Coroutine StartAsCoroutine<T>(this IObservable<T> source)
		{
			return MainThreadDispatcher.Instance.StartCoroutine(new ObservableYieldInstruction<T>(source, true));
		}

		/// <summary>Gives the number of frames since subscription, each frame's Update.</summary>
		public static IObservable<long> EveryUpdate() { return EveryFrame(MainThreadDispatcher.OnUpdate); }
		public static IObservable<long> EveryLateUpdate() { return EveryFrame(MainThreadDispatcher.OnLateUpdate); }
		public static IObservable<long> EveryFixedUpdate() { return EveryFrame(MainThreadDispatcher.OnFixedUpdate); }

		static IObservable<long> EveryFrame(Func<Action, IDisposable> register)
		{
			return Rx.Create<long>(observer =>
			{
				var count = 0L;
				return register(() => observer.OnNext(count++));
			});
		}

		/// <summary>Gives the selected value at once, then each frame it changes; completes when a Unity source is destroyed.</summary>
		public static IObservable<P> ObserveEveryValueChanged<S, P>(this S source, Func<S, P> propertySelector, FrameCountType frameCountType = FrameCountType.Update)
			where S : class
		{
			return Rx.Create<P>(observer =>
			{
				var unityObject = source as UnityEngine.Object;
				if (source == null || (unityObject is object && unityObject == null))
				{
					observer.OnCompleted();
					return Disposable.Empty;
				}
				var value = propertySelector(source);
				observer.OnNext(value);
				IDisposable frames = null;
				frames = MainThreadDispatcher.OnUpdate(() =>
				{
					if (unityObject is object && unityObject == null)
					{
						frames.Dispose();
						observer.OnCompleted();
						return;
					}
					var current = propertySelector(source);
					if (System.Collections.Generic.EqualityComparer<P>.Default.Equals(current, value)) return;
					value = current;
					observer.OnNext(value);
				});
				return frames;
			});
		}

		/// <summary>Subscribes to the source again each time it completes, until the GameObject is destroyed.</summary>
		public static IObservable<T> RepeatUntilDestroy<T>(this IObservable<T> source, GameObject target)
		{
			return Rx.TakeUntil(Rx.While(() => target != null, source), target.OnDestroyAsObservable());
		}

		/// <summary>Gives the operation once it is done.</summary>
		public static IObservable<T> AsAsyncOperationObservable<T>(this T asyncOperation) where T : AsyncOperation
		{
			return FromCoroutine<T>(observer => WaitOperation(asyncOperation, observer));
		}

		static IEnumerator WaitOperation<T>(T asyncOperation, IObserver<T> observer) where T : AsyncOperation
		{
			while (!asyncOperation.isDone) yield return null;
			observer.OnNext(asyncOperation);
			observer.OnCompleted();
		}
	}
}
