/*
 * Empty component in DalsaVio with no fields or methods of its own.
 */
using UnityEngine;

namespace DalsaVio
{
	public class ViewPortRectangleUGUI : MonoBehaviour {}
}
