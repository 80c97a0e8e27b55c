// Stand-in for UnityEngine.MonoBehaviour (Unity engine): coroutines and Invoke on the stand-in player loop (EngineLoop).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout { get; set; } = true;

		public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = EngineLoop.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
			return EngineLoop.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(IEnumerator routine) => EngineLoop.StopCoroutines(this, c => c.Routine == routine);
		public void StopCoroutine(Coroutine routine) => EngineLoop.StopCoroutines(this, c => c == routine);
		public void StopCoroutine(string methodName) => EngineLoop.StopCoroutines(this, c => c.MethodName == methodName);
		public void StopAllCoroutines() => EngineLoop.StopCoroutines(this, c => true);

		public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => EngineLoop.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => EngineLoop.CancelInvoke(this, methodName);
		public bool IsInvoking() => EngineLoop.IsInvoking(this, null);
		public bool IsInvoking(string methodName) => EngineLoop.IsInvoking(this, methodName);

		public static void print(object message) => Debug.Log(message);
	}
}
