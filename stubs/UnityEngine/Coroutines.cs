// Stand-in for Unity's coroutine yields (Unity engine): YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame,
// WaitWhile, CustomYieldInstruction, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	// a running coroutine: a stack of enumerators (nested IEnumerators run inside it) and what the top one waits on
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		// what it waits on: null = ready; otherwise one of EngineLoop's markers, a Coroutine or an AsyncOperation
		internal object wait;
		internal int resumeFrame;
		internal float resumeTime;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// runs as a nested enumerator: waits a frame at a time while keepWaiting
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }
		internal void Complete() => isDone = true;
	}
}
