// Stand-in for UniRx's ObservableYieldInstruction<T>: subscribes at once; a coroutine that yields it
// waits (one MoveNext per frame) until the source completes or fails.
using System;
using System.Collections;
using System.Runtime.ExceptionServices;

namespace UniRx
{
	public class ObservableYieldInstruction<T> : IEnumerator
	{
		readonly bool reThrowOnError;
		bool moveNext = true;

		public bool HasError { get; private set; }
		public Exception Error { get; private set; }
		public T Result { get; private set; }

		public ObservableYieldInstruction(IObservable<T> source, bool reThrowOnError)
		{
			this.reThrowOnError = reThrowOnError;
			source.Subscribe(
				x => Result = x,
				ex => { HasError = true; Error = ex; moveNext = false; },
				() => { moveNext = false; });
		}

		public object Current { get { return null; } }

		public bool MoveNext()
		{
			if (moveNext) return true;
			if (reThrowOnError && HasError) ExceptionDispatchInfo.Capture(Error).Throw();
			return false;
		}

		public void Reset() { }
	}
}
