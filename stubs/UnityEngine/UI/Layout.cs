// Stand-in for Unity's UnityEngine.UI layout components (GridLayoutGroup, LayoutElement): their
// settings are kept; nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour
	{
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Axis { Horizontal = 0, Vertical = 1 }

		public Vector2 cellSize { get; set; } = new Vector2(100, 100);
		public int constraintCount { get; set; } = 2;
		public Axis startAxis { get; set; }
	}

	public class LayoutElement : UIBehaviour
	{
		public float minHeight { get; set; } = -1;
	}
}
