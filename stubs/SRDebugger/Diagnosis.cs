// Stands in for the devkit's SRDebugger pieces that the game's debug tools instantiate from prefabs: the bug report
// sheet (SendReportSheetController, for src/Dev) and the FPS and diagnosis overlays (FpsStats, SRDiagnosis, for
// src/Torrenia/Client/Devkit/Diagnosis.cs). Their controls come from the prefabs, which are not here: they hold nothing
// to set up.
using UnityEngine;

namespace Modules.Devkit.Diagnosis.SRDebugger
{
	public abstract class SendReportSheetController : MonoBehaviour
	{
		public abstract string PostReportURL { get; }
		public abstract int Uid { get; }

		public void Initialize()
		{
		}
	}
}

namespace Torrenia.Client.Devkit
{
	public class FpsStats : MonoBehaviour
	{
		public void Initialize()
		{
		}
	}

	public class SRDiagnosis : MonoBehaviour
	{
		public void Initialize()
		{
		}
	}
}
