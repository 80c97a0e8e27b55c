using System.Collections;
using UnityEngine;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// Slides its object out to the right by its own width, and back in to where it was placed.
	/// </summary>
	public class SlideAnimationManager : MonoBehaviour
	{
		private SlideAnimationManagerModel _model;
		private Vector3 _inPosition;

		void Awake()
		{
			_inPosition = transform.localPosition;
		}

		public void setModel(SlideAnimationManagerModel model)
		{
			_model = model;
		}

		public IEnumerator slideIn()
		{
			yield return slide(_inPosition);
		}

		public IEnumerator slideOut()
		{
			Vector3 outPosition = _inPosition;
			outPosition.x += GetComponent<RectTransform>().rect.width;
			yield return slide(outPosition);
		}

		private IEnumerator slide(Vector3 endPos)
		{
			Vector3 startPos = transform.localPosition;
			float startTime = Time.time;
			while (Time.time - startTime < _model._Duration)
			{
				transform.localPosition = startPos + (endPos - startPos) * ((Time.time - startTime) / _model._Duration);
				yield return null;
			}
			transform.localPosition = endPos;
		}
	}
}
