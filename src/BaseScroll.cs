/*
 * A ScrollRect that sets its scroll sensitivity from the operating system string at startup. It
 * also switches to clamped movement when the vertical scrollbar is hidden.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BaseScroll : ScrollRect {
	public BaseScroll() {
	}

	protected override void Awake() {
		// The OS string is split on '.' if it has one, else on '_'. The second piece is read as a
		// major version number.
		char c = '_';
		if (SystemInfo.operatingSystem.Contains("."))
		{
			c = '.';
		}
		string[] array;
		array = SystemInfo.operatingSystem.Split(new char[] {c});
		scrollSensitivity = 13f;
		// On a Mac OS string whose second piece parses to 11 or less, sensitivity drops from 13 to
		// 1. Every other system keeps 13.
		if (array[0].StartsWith("Mac"))
		{
			if (array.Length > 1 && int.Parse(array[1]) <= 11)
			{
				scrollSensitivity = 1f;
			}
		}
		base.Awake();
	}

	public override void OnInitializePotentialDrag(PointerEventData eventData)
	{
		if (verticalScrollbar != null)
		{
			// When a vertical scrollbar is assigned but inactive, movement is clamped so content
			// cannot bounce past its edges. When it is visible, elastic movement is restored.
			if (!verticalScrollbar.gameObject.activeInHierarchy)
			{
				gameObject.GetComponent<ScrollRect>().movementType = ScrollRect.MovementType.Clamped;
			}
			else
			{
				gameObject.GetComponent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;
			}
		}
	}

	public void initializeViewPosition()
	{
		// A value of 1 puts a vertical ScrollRect at its top.
		verticalNormalizedPosition = 1f;
	}
}
