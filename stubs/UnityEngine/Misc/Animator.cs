// Stand-in for Unity's UnityEngine animation types: nothing is drawn; a state that is played runs
// over a clip's time (ClipSeconds, on the scaled clock), its normalizedTime going from 0 to 1 and
// on, and the parameters set are kept; a played slide Move<From>To<Place> rests at Stop<Place>.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		internal float time;

		public float normalizedTime => time / Animator.ClipSeconds;
		public float length => Animator.ClipSeconds;

		public bool IsName(string name) => this.name == name || "Base Layer." + this.name == name;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		// a clip's time (the clips are in no asset here): six frames, within the frames the player runs after a command
		internal const float ClipSeconds = 0.2f;
		// the controller's entry state, which the game's animators name "Default", played from the animator's start
		string state = "Default";
		float entered = Time.time;

		// a scene's animator held its controller (a blank one, until the code gives another)
		public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			float time = Time.time - entered;
			return new AnimatorStateInfo { name = time >= ClipSeconds ? Rest(state) : state, time = time };
		}

		// A slide Move<From>To<Place> that has played went on to rest at Stop<Place> (the quest lists' MoveLeftToCenter
		// rests at StopCenter).
		static string Rest(string name)
		{
			var slide = System.Text.RegularExpressions.Regex.Match(name, "^Move\\w+To([A-Z]\\w*)$");
			return slide.Success ? "Stop" + slide.Groups[1].Value : name;
		}

		public void Play(string stateName) { Enter(stateName); }
		public void Play(string stateName, int layer) { Enter(stateName); }
		public void Play(string stateName, int layer, float normalizedTime) { Enter(stateName); }
		public void CrossFade(string stateName, float normalizedTransitionDuration) { Enter(stateName); }
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { Enter(stateName); }

		// Here a state is entered as soon as it is played or cross-faded, so there is nothing left for Update to apply.
		public void Update(float deltaTime) { }

		public void SetTrigger(string name) { }
		public void SetBool(string name, bool value) { bools[name] = value; if (value) ended.Add((name, Time.time + ClipSeconds)); }
		public void SetInteger(string name, int value) { integers[name] = value; }
		public int GetInteger(string name) => integers.TryGetValue(name, out var value) ? value : 0;

		// The events of a played state's clip (or of the transition a bool set true starts): the player names what each
		// calls, as the clip's events did. They come at the end of the frame in which the clip's time has played (LateUpdate).
		public static System.Action<Animator, string> clipEnded;
		readonly List<(string name, float end)> ended = new List<(string, float)>();

		void Enter(string stateName) { state = stateName; entered = Time.time; ended.Add((stateName, entered + ClipSeconds)); }

		void LateUpdate()
		{
			var names = ended.Where(e => e.end <= Time.time + 1e-4f).ToArray();
			ended.RemoveAll(names.Contains);
			foreach (var e in names) clipEnded?.Invoke(this, e.name);
		}
	}

	public class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
		public string stringParameter { get; set; }
	}

	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

		public float length { get; set; }
		public AnimationEvent[] events => eventList.ToArray();

		public void AddEvent(AnimationEvent evt) { eventList.Add(evt); }
	}

	// A curve through its keys, evaluated by straight lines between them.
	[System.Serializable]
	public class AnimationCurve
	{
		float[] times;
		float[] values;

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve { times = new[] { timeStart, timeEnd }, values = new[] { valueStart, valueEnd } };
		}

		public float Evaluate(float time)
		{
			if (times == null)
				return 0f;
			if (time <= times[0])
				return values[0];
			for (int i = 1; i < times.Length; i++)
				if (time < times[i])
					return Mathf.Lerp(values[i - 1], values[i], (time - times[i - 1]) / (times[i] - times[i - 1]));
			return values[values.Length - 1];
		}
	}
}
