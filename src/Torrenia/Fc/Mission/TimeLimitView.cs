/*
 * A component exposing UpdateContents for a MissionInfo; calling it has no effect.
 */
using UnityEngine;

namespace Torrenia.Fc.Mission
{
	public class TimeLimitView : MonoBehaviour
	{
		public void UpdateContents(MissionInfo missionInfo){
		}
	}
}
