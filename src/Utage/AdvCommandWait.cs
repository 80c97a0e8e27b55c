/*
 * Pauses the scenario for a required Arg6 number of seconds, holding in Wait until game time
 * passes the end.
 */
using UnityEngine;

namespace Utage
{
	/// <summary>
	/// Command for wait
	/// </summary>
	internal class AdvCommandWait : AdvCommand
	{
		float time;
		float waitEndTime;

		public AdvCommandWait(StringGridRow row)
			: base(row)
		{
			time = ParseCell<float>(AdvColumnName.Arg6);
		}

		public override void DoCommand(AdvEngine engine)
		{
			// Skipping shortens the pause by the skip speed.
			waitEndTime = Time.time + (engine.Page.CheckSkip() ? time / engine.Config.SkipSpped : time);
		}

		public override bool Wait(AdvEngine engine)
		{
			return (Time.time < waitEndTime);
		}
	}
}
