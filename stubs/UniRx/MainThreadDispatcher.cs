// Stand-in for UniRx's MainThreadDispatcher and MainThread scheduler: a hidden MonoBehaviour on a
// DontDestroyOnLoad GameObject whose Update/LateUpdate push the engine's player-loop frames
// to UniRx's frame operators, and an IScheduler on simulated Time.time for the time-based operators.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using UnityEngine;

namespace UniRx
{
	internal sealed class MainThreadDispatcher : MonoBehaviour
	{
		static MainThreadDispatcher instance;

		readonly List<Action> update = new List<Action>();
		readonly List<Action> lateUpdate = new List<Action>();
		readonly List<Action> fixedUpdate = new List<Action>();

		internal static MainThreadDispatcher Instance
		{
			get
			{
				if (instance == null)
				{
					var go = new GameObject("MainThreadDispatcher");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<MainThreadDispatcher>();
				}
				return instance;
			}
		}

		internal static IDisposable OnUpdate(Action action) { return Instance.Register(Instance.update, action); }
		internal static IDisposable OnLateUpdate(Action action) { return Instance.Register(Instance.lateUpdate, action); }
		internal static IDisposable OnFixedUpdate(Action action) { return Instance.Register(Instance.fixedUpdate, action); }

		IDisposable Register(List<Action> list, Action action)
		{
			lock (list) list.Add(action);
			return Disposable.Create(() => { lock (list) list.Remove(action); });
		}

		// Callbacks registered during a frame run from the next frame on.
		static void Run(List<Action> list)
		{
			Action[] actions;
			lock (list) actions = list.ToArray();
			foreach (var action in actions)
			{
				bool registered;
				lock (list) registered = list.Contains(action);
				if (registered) action();
			}
		}

		// The engine stand-in's loop has no physics step: one fixed step per frame, before Update.
		void Update()
		{
			Run(fixedUpdate);
			Run(update);
		}

		void LateUpdate() { Run(lateUpdate); }
	}

	/// <summary>Runs scheduled work on the player loop's frames once simulated Time.time reaches its due time.</summary>
	internal sealed class MainThreadScheduler : IScheduler
	{
		public static readonly MainThreadScheduler Instance = new MainThreadScheduler();
		static readonly DateTimeOffset Origin = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);

		public DateTimeOffset Now { get { return Origin + TimeSpan.FromSeconds(Time.time); } }

		public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
		{
			return Schedule(state, TimeSpan.Zero, action);
		}

		public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
		{
			return Schedule(state, dueTime - Now, action);
		}

		public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
		{
			var start = Time.time;
			var seconds = (float)dueTime.TotalSeconds;
			var work = new System.Reactive.Disposables.SerialDisposable();
			IDisposable frames = null;
			frames = MainThreadDispatcher.OnUpdate(() =>
			{
				if (Time.time - start < seconds) return;
				frames.Dispose();
				work.Disposable = action(this, state);
			});
			work.Disposable = frames;
			return work;
		}
	}
}
