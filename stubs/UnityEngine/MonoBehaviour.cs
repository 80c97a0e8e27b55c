// Stand-in for UnityEngine.MonoBehaviour (Unity engine): coroutines and Invoke on the stand-in player loop (EngineLoop).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = EngineLoop.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return EngineLoop.StartCoroutine(this, (IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
		}
		public void StopCoroutine(Coroutine routine) => EngineLoop.StopCoroutine(this, routine);
		public void StopAllCoroutines() => EngineLoop.StopCoroutines(this);

		public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time);
		public void CancelInvoke(string methodName) => EngineLoop.RemoveInvokes(this, methodName);
	}
}
