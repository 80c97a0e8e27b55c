// Stand-in for UniRx.Triggers.ObservablePointerDownTrigger/ObservablePointerUpTrigger: hidden components
// that the EventSystem calls as pointer handlers.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UniRx.Triggers
{
	public class ObservablePointerDownTrigger : MonoBehaviour, IPointerDownHandler
	{
		Subject<PointerEventData> onPointerDown;

		void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
		{
			if (onPointerDown != null) onPointerDown.OnNext(eventData);
		}

		void OnDestroy()
		{
			if (onPointerDown != null) onPointerDown.OnCompleted();
		}

		public IObservable<PointerEventData> OnPointerDownAsObservable()
		{
			return onPointerDown ?? (onPointerDown = new Subject<PointerEventData>());
		}
	}

	public class ObservablePointerUpTrigger : MonoBehaviour, IPointerUpHandler
	{
		Subject<PointerEventData> onPointerUp;

		void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
		{
			if (onPointerUp != null) onPointerUp.OnNext(eventData);
		}

		void OnDestroy()
		{
			if (onPointerUp != null) onPointerUp.OnCompleted();
		}

		public IObservable<PointerEventData> OnPointerUpAsObservable()
		{
			return onPointerUp ?? (onPointerUp = new Subject<PointerEventData>());
		}
	}
}
