// Stand-in for UniRx's Observable (creation methods and operators) and ObservableExtensions (Subscribe): each forwards to
// System.Reactive.Linq.Observable; the time-based ones run on the player loop's simulated time.
using System;
using System.Collections.Generic;
using System.Linq;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
	public static partial class Observable
	{
		// creation

		public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe) { return Rx.Create(subscribe); }
		public static IObservable<T> Defer<T>(Func<IObservable<T>> observableFactory) { return Rx.Defer(observableFactory); }
		public static IObservable<T> Empty<T>() { return Rx.Empty<T>(); }
		public static IObservable<T> Return<T>(T value) { return Rx.Return(value); }
		public static IObservable<Unit> ReturnUnit() { return Rx.Return(Unit.Default); }

		/// <summary>Waits for every source to complete, then gives the last value of each.</summary>
		public static IObservable<T[]> WhenAll<T>(params IObservable<T>[] sources)
		{
			if (sources.Length == 0) return Rx.Return(new T[0]);
			return Rx.Zip(sources.Select(x => Rx.LastOrDefaultAsync(x))).Select(x => x.ToArray());
		}

		public static IObservable<T[]> WhenAll<T>(this IEnumerable<IObservable<T>> sources) { return WhenAll(sources.ToArray()); }
		public static IObservable<Unit> WhenAll(params IObservable<Unit>[] sources) { return WhenAll<Unit>(sources).AsUnitObservable(); }
		public static IObservable<Unit> WhenAll(this IEnumerable<IObservable<Unit>> sources) { return WhenAll(sources.ToArray()); }

		public static IObservable<IList<T>> Zip<T>(IEnumerable<IObservable<T>> sources) { return Rx.Zip(sources); }

		// operators

		public static IObservable<R> Select<T, R>(this IObservable<T> source, Func<T, R> selector) { return Rx.Select(source, selector); }
		public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) { return Rx.Where(source, predicate); }
		public static IObservable<R> SelectMany<T, R>(this IObservable<T> source, Func<T, IObservable<R>> selector) { return Rx.SelectMany(source, selector); }
		public static IObservable<R> SelectMany<T, R>(this IObservable<T> source, IObservable<R> other) { return Rx.SelectMany(source, other); }
		public static IObservable<R> SelectMany<T, C, R>(this IObservable<T> source, Func<T, IObservable<C>> collectionSelector, Func<T, C, R> resultSelector) { return Rx.SelectMany(source, collectionSelector, resultSelector); }
		public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext) { return Rx.Do(source, onNext); }
		public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted) { return Rx.Do(source, onNext, onCompleted); }
		public static IObservable<T> DoOnError<T>(this IObservable<T> source, Action<Exception> onError) { return Rx.Do(source, _ => { }, onError); }
		public static IObservable<T> Finally<T>(this IObservable<T> source, Action finallyAction) { return Rx.Finally(source, finallyAction); }
		public static IObservable<T> Concat<T>(this IObservable<T> first, IObservable<T> second) { return Rx.Concat(first, second); }
		public static IObservable<T> AsObservable<T>(this IObservable<T> source) { return Rx.AsObservable(source); }
		public static IObservable<Unit> AsUnitObservable<T>(this IObservable<T> source) { return Rx.Select(source, _ => Unit.Default); }

		/// <summary>UniRx's First: an operator giving the first value then completing (it does not block).</summary>
		public static IObservable<T> First<T>(this IObservable<T> source) { return Rx.FirstAsync(source); }

		/// <summary>UniRx's LastOrDefault: an operator giving the last value (or default) on completion.</summary>
		public static IObservable<T> LastOrDefault<T>(this IObservable<T> source) { return Rx.LastOrDefaultAsync(source); }

		/// <summary>Blocks until the source completes and gives its last value.</summary>
		public static T Wait<T>(this IObservable<T> source) { return Rx.Wait(source); }

		public static IObservable<T> Catch<T, TException>(this IObservable<T> source, Func<TException, IObservable<T>> errorHandler)
			where TException : Exception
		{
			return Rx.Catch(source, errorHandler);
		}

		public static IObservable<T> CatchIgnore<T, TException>(this IObservable<T> source, Action<TException> errorAction)
			where TException : Exception
		{
			return Rx.Catch(source, (TException ex) => { errorAction(ex); return Rx.Empty<T>(); });
		}

		/// <summary>On error calls onError, then subscribes again after delay (on the player loop's time).</summary>
		public static IObservable<T> OnErrorRetry<T, TException>(this IObservable<T> source, Action<TException> onError, TimeSpan delay)
			where TException : Exception
		{
			return Rx.Defer(() =>
			{
				IObservable<T> self = null;
				self = Rx.Catch(source, (TException ex) =>
				{
					onError(ex);
					return delay <= TimeSpan.Zero ? self : Rx.DelaySubscription(self, delay, MainThreadScheduler.Instance);
				});
				return self;
			});
		}

		/// <summary>On error calls onError, then subscribes again, for retryCount attempts in all; the last error goes on.</summary>
		public static IObservable<T> OnErrorRetry<T, TException>(this IObservable<T> source, Action<TException> onError, int retryCount)
			where TException : Exception
		{
			return Rx.Defer(() =>
			{
				int count = 0;
				IObservable<T> self = null;
				self = Rx.Catch(source, (TException ex) =>
				{
					onError(ex);
					return ++count < retryCount ? self : Rx.Throw<T>(ex);
				});
				return self;
			});
		}

		// time on the player loop

		public static IObservable<long> Timer(TimeSpan dueTime) { return Rx.Timer(dueTime, MainThreadScheduler.Instance); }
		public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime) { return Rx.Delay(source, dueTime, MainThreadScheduler.Instance); }
		public static IObservable<T> Timeout<T>(this IObservable<T> source, TimeSpan dueTime) { return Rx.Timeout(source, dueTime, MainThreadScheduler.Instance); }
		public static IObservable<T> ObserveOnMainThread<T>(this IObservable<T> source) { return Rx.ObserveOn(source, MainThreadScheduler.Instance); }
	}

	public static class ObservableExtensions
	{
		public static IDisposable Subscribe<T>(this IObservable<T> source) { return System.ObservableExtensions.Subscribe(source); }
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) { return System.ObservableExtensions.Subscribe(source, onNext); }
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError) { return System.ObservableExtensions.Subscribe(source, onNext, onError); }
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted) { return System.ObservableExtensions.Subscribe(source, onNext, onCompleted); }
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError, Action onCompleted) { return System.ObservableExtensions.Subscribe(source, onNext, onError, onCompleted); }
	}
}
