// Stand-in for UniRx's Subject<T> and ReactiveProperty<T>, forwarding to System.Reactive.Subjects.
using System;
using System.Collections.Generic;
using Rx = System.Reactive.Subjects;

namespace UniRx
{
	public sealed class Subject<T> : IObserver<T>, IObservable<T>, IDisposable
	{
		readonly Rx.Subject<T> inner = new Rx.Subject<T>();

		public void OnNext(T value) { inner.OnNext(value); }
		public void OnError(Exception error) { inner.OnError(error); }
		public void OnCompleted() { inner.OnCompleted(); }
		public IDisposable Subscribe(IObserver<T> observer) { return inner.Subscribe(observer); }
		public void Dispose() { inner.Dispose(); }
	}

	/// <summary>Holds a value; subscribers get the current value, then every change.</summary>
	public class ReactiveProperty<T> : IObservable<T>
	{
		readonly Rx.BehaviorSubject<T> inner;

		public ReactiveProperty(T initialValue)
		{
			inner = new Rx.BehaviorSubject<T>(initialValue);
		}

		public T Value
		{
			get { return inner.Value; }
			set
			{
				if (!EqualityComparer<T>.Default.Equals(inner.Value, value)) inner.OnNext(value);
			}
		}

		public IDisposable Subscribe(IObserver<T> observer) { return inner.Subscribe(observer); }
	}

	public class FloatReactiveProperty : ReactiveProperty<float>
	{
		public FloatReactiveProperty(float initialValue) : base(initialValue) { }
	}
}
