// Stand-in for Unity's UnityEngine.EventSystems.EventTrigger: entries of callbacks per event type;
// a pointer-down on the trigger calls the entries registered for PointerDown.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType
	{
		PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick
	}

	public class EventTrigger : MonoBehaviour, IPointerDownHandler
	{
		[System.Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		[System.Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			foreach (var entry in triggers.ToArray())
				if (entry.eventID == EventTriggerType.PointerDown)
					entry.callback.Invoke(eventData);
		}
	}
}
