/*
 * Fades out characters over the Arg6 time (0.2 seconds by default): all of them when Arg1 is
 * empty, otherwise those matched by name in DoCommand.
 */
using UnityEngine;

namespace Utage
{
	/// <summary>
	/// Command of character off
	/// </summary>
	internal class AdvCommandCharacterOff : AdvCommand
	{
		string name;
		float fadeTime;

		public AdvCommandCharacterOff(StringGridRow row)
			: base(row)
		{
			name = ParseCellOptional<string>(AdvColumnName.Arg1, string.Empty );
			fadeTime = ParseCellOptional<float>(AdvColumnName.Arg6, 0.2f);
		}

		public override void DoCommand(AdvEngine engine)
		{
			AdvGraphicGroup character = engine.GraphicManager.CharacterManager;
			if (string.IsNullOrEmpty(name))
			{
				character.FadeOutAll(fadeTime);
			}
			else
			{
				AdvGraphicLayer layer = character.FindLayerFromObjectName(name);
				if (layer != null)
				{
					layer.FadeOut(name, fadeTime);
				}
				else
				{
					// No object carries the name, so it is tried as a layer name; if that fails
					// too, nothing fades.
					layer = character.FindLayer(name);
					if (layer != null)
					{
						layer.FadeOutAll(fadeTime);
					}
				}
			}
		}
	}
}
