// Stand-in for Unity's UnityEngine.UI.Selectable and Navigation: the base of the controls a finger
// presses.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public struct Navigation
	{
		public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }

		public Mode mode { get; set; }
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler, IMoveHandler
	{
		public Navigation navigation { get; set; } = new Navigation { mode = Navigation.Mode.Automatic };
		public bool interactable { get; set; } = true;

		// The Image drawn for this control; as in a scene, one stands on the control's object.
		public Image image
		{
			get { return GetComponent<Image>() ?? gameObject.AddComponent<Image>(); }
		}

		public virtual bool IsInteractable() => interactable;

		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
		public virtual void OnPointerEnter(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnDeselect(BaseEventData eventData) { }
		public virtual void OnMove(AxisEventData eventData) { }
	}
}
