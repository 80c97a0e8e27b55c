using UnityEngine;
using UnityEngine.UI;

namespace Modules.uGUI
{
	/// <summary>
	/// Colours every Graphic on its object and below it at once.
	/// </summary>
	public class GraphicGroup : MonoBehaviour
	{
		public void SetColor(Color color)
		{
			foreach (var graphic in GetComponentsInChildren<Graphic>(true))
			{
				graphic.color = color;
			}
		}
	}
}
