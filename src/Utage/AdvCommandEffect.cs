/*
 * Defines scenario commands for screen effects: fade-in and fade-out start a colored transition
 * through the transition manager and hold the scenario in Wait while it runs, while the effect and
 * image-effect commands take a row but do nothing when run.
 */
using UnityEngine;

namespace Utage
{
	/// <summary>
	/// Command For Effect
	/// </summary>
	internal class AdvCommandEffect : AdvCommand
	{
		public AdvCommandEffect(StringGridRow row)
			: base(row)
		{
		}
		public override void DoCommand(AdvEngine engine)
		{
		}
	}

	/// <summary>
	/// Fade in(to transparent)
	/// </summary>
	internal class AdvCommandFadeIn : AdvCommand
	{
		float time;
		Color color;
		
		public AdvCommandFadeIn(StringGridRow row )
			: base( row )
		{
			// Arg1 sets the fade color, white if empty, and Arg6 the time, 0.2 seconds if empty.
			color = ParseCellOptional<Color>(AdvColumnName.Arg1, Color.white);
			time = ParseCellOptional<float>(AdvColumnName.Arg6,  0.2f );
		}
		
		public override void DoCommand(AdvEngine engine)
		{
			// While skipping, the time is divided by the skip speed; for example 0.2 seconds at
			// speed 4 becomes 0.05.
			float t = (engine.Page.CheckSkip() )? time/engine.Config.SkipSpped : time;
			engine.TransitionManager.FadeIn(t, color);
		}
		
		public override bool Wait(AdvEngine engine)
		{
			// True keeps the scenario waiting until the transition finishes.
			return engine.TransitionManager.IsWait;
		}
	}

	/// <summary>
	/// Fade out(to opaciy)
	/// </summary>
	internal class AdvCommandFadeOut : AdvCommand
	{
		float time;
		Color color;
		
		public AdvCommandFadeOut(StringGridRow row )
			: base( row )
		{
			color = ParseCellOptional<Color>(AdvColumnName.Arg1, Color.white);
			time = ParseCellOptional<float>(AdvColumnName.Arg6,  0.2f );
		}
		
		public override void DoCommand(AdvEngine engine)
		{
			// Same skip scaling as fade-in, so skipped fade-outs also end sooner.
			float t = (engine.Page.CheckSkip() )? time/engine.Config.SkipSpped : time;
			engine.TransitionManager.FadeOut(t, color);
		}
		
		public override bool Wait(AdvEngine engine)
		{
			return engine.TransitionManager.IsWait;
		}
	}



	/// <summary>
	///  Command of finishing image effect 
	/// </summary>
	internal class AdvCommandImageEffectEnd : AdvCommand
	{
		public AdvCommandImageEffectEnd(StringGridRow row)
			: base(row)
		{
		}
		public override void DoCommand(AdvEngine engine)
		{
		}
	}

	/// <summary>
	///  Command of starting image effect 
	/// </summary>
	internal class AdvCommandImageEffectStart : AdvCommand
	{
		public AdvCommandImageEffectStart(StringGridRow row)
			: base(row)
		{
		}
		public override void DoCommand(AdvEngine engine)
		{
		}
	}
}
