// Stand-in for Unity's UnityEngine.EventSystems event data (BaseEventData, PointerEventData,
// AxisEventData) and the EventSystem they belong to.
namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
		public int clickCount;
		public bool dragging;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public class AxisEventData : BaseEventData
	{
		public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
	}
}
