/*
 * Plays a movie file from the Movie folder under the boot resource directory and holds the
 * scenario while it plays; any input cancels playback, and a non-negative Arg6 caps the wait.
 */
using UnityEngine;

namespace Utage
{
	/// <summary>
	/// Command of Movie
	/// </summary>
	internal class AdvCommandMovie : AdvCommand
	{
		string label;
		bool loop;
		float waitTime;
		float time;

		public AdvCommandMovie(StringGridRow row, AdvSettingDataManager dataManager)
			: base(row)
		{
			label = ParseCell<string>(AdvColumnName.Arg1);
			loop = ParseCellOptional<bool>(AdvColumnName.Arg2,false);
			waitTime = ParseCellOptional<float>(AdvColumnName.Arg6, -1);
		}

		public override void DoCommand(AdvEngine engine)
		{
			string resourceDir = FilePathUtil.Combine(engine.DataManager.SettingDataManager.BootSetting.ResorceDir, "Movie");
			WrapperMoviePlayer.Play(FilePathUtil.Combine(resourceDir, label), loop);
			time = 0;
		}

		public override bool Wait(AdvEngine engine)
		{
			if (engine.UiManager.IsInputTrig )
			{
				WrapperMoviePlayer.Cancel();
			}

			bool isWait = WrapperMoviePlayer.IsPlaying();

			// A negative Arg6, the default -1, means waiting only on playback; with 3, waiting
			// stops once about 3 seconds of frame time have passed.
			if (waitTime >= 0)
			{
				if (time >= waitTime)
				{
					isWait = false;
				}
				time += Time.deltaTime;
			}
			return isWait;
		}
	}
}
