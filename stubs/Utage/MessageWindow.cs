// Stands in for Utage's message window types that src/ names (AdvMessageWindowManager, AdvMessageWindow,
// AdvUguiMessageWindow): the windows draw the scenario's text, which the stand-in passes over, so they hold nothing.
using UnityEngine;

namespace Utage
{
	public class AdvMessageWindowManager : MonoBehaviour
	{
	}

	public class AdvMessageWindow
	{
	}

	public class AdvUguiMessageWindow : MonoBehaviour
	{
	}
}
