// Stand-in for Unity's UnityEngine.UI.ScrollRect and Scrollbar (nothing scrolls on screen: the
// positions are kept as set).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }

		[SerializeField] RectTransform m_Content;
		[SerializeField] Scrollbar m_VerticalScrollbar;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public Scrollbar verticalScrollbar { get { return m_VerticalScrollbar; } set { m_VerticalScrollbar = value; } }
		public MovementType movementType { get; set; } = MovementType.Elastic;
		public float scrollSensitivity { get; set; } = 1f;
		public float verticalNormalizedPosition { get; set; }

		public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
	}

	public class Scrollbar : Selectable
	{
		public float value { get; set; }
	}
}
