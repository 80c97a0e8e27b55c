// Stand-in for UniRx's Disposable, CompositeDisposable and SerialDisposable, forwarding to System.Reactive.Disposables.
using System;
using System.Collections;
using System.Collections.Generic;
using Rx = System.Reactive.Disposables;

namespace UniRx
{
	public static class Disposable
	{
		public static readonly IDisposable Empty = Rx.Disposable.Empty;

		internal static IDisposable Create(Action disposeAction)
		{
			return Rx.Disposable.Create(disposeAction);
		}
	}

	public sealed class CompositeDisposable : ICollection<IDisposable>, IDisposable
	{
		readonly Rx.CompositeDisposable inner = new Rx.CompositeDisposable();

		public int Count { get { return inner.Count; } }
		public bool IsReadOnly { get { return false; } }

		public void Add(IDisposable item) { inner.Add(item); }
		public bool Remove(IDisposable item) { return inner.Remove(item); }
		public void Clear() { inner.Clear(); }
		public bool Contains(IDisposable item) { return inner.Contains(item); }
		public void CopyTo(IDisposable[] array, int arrayIndex) { inner.CopyTo(array, arrayIndex); }
		public void Dispose() { inner.Dispose(); }
		public IEnumerator<IDisposable> GetEnumerator() { return inner.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public sealed class SerialDisposable : IDisposable
	{
		readonly Rx.SerialDisposable inner = new Rx.SerialDisposable();

		public IDisposable Disposable { get { return inner.Disposable; } set { inner.Disposable = value; } }
		public void Dispose() { inner.Dispose(); }
	}
}
