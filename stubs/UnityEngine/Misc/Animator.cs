// Stand-in for Unity's UnityEngine animation types: nothing is animated; a state that is played
// counts as finished at once (normalizedTime 1), so the code waiting on it goes on, and the
// parameters set are kept; a finished slide Move<From>To<Place> rests at Stop<Place>.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	public struct AnimatorStateInfo
	{
		internal string name;

		public float normalizedTime => 1f;
		public float length => 0f;

		public bool IsName(string name) => this.name == name || "Base Layer." + this.name == name;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		// the controller's entry state, which the game's animators name "Default"
		string state = "Default";

		// a scene's animator held its controller (a blank one, until the code gives another)
		public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { name = Rest(state) };

		// A slide Move<From>To<Place> has played at once, and its controller went on to rest at Stop<Place> (the quest
		// lists' MoveLeftToCenter rests at StopCenter).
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

		public void SetTrigger(string name) { }
		public void SetBool(string name, bool value) { bools[name] = value; if (value) ended.Add(name); }
		public void SetInteger(string name, int value) { integers[name] = value; }
		public int GetInteger(string name) => integers.TryGetValue(name, out var value) ? value : 0;

		// The events of a played state's clip (or of the transition a bool set true starts): the player names what each
		// calls, as the clip's events did. The clip ends at once, so they come at the end of that frame (LateUpdate).
		public static System.Action<Animator, string> clipEnded;
		readonly List<string> ended = new List<string>();

		void Enter(string stateName) { state = stateName; ended.Add(stateName); }

		void LateUpdate()
		{
			var names = ended.ToArray();
			ended.Clear();
			foreach (var name in names) clipEnded?.Invoke(this, name);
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
