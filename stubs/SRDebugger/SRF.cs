// Stands in for SRF, the support library of SRDebugger: the behaviour base class and the transform extension that src/ calls.
using UnityEngine;

namespace SRF
{
	public abstract class SRMonoBehaviourEx : MonoBehaviour
	{
		protected virtual void Start()
		{
		}
	}

	public static class SRFTransformExtensions
	{
		public static void ResetLocal(this Transform t)
		{
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
		}
	}
}
