// Stands in for SpriteStudio's animation root component (Script_SpriteStudio_Root, src/GachaAnim.cs).
// The imported animation data and its materials are art that is not here: the root holds one blank material,
// and a blank animation has no frames, so a play ends on the next frame.
using UnityEngine;

public class Script_SpriteStudio_Root : MonoBehaviour
{
	public enum PlayStyle
	{
		NORMAL
	}

	public Material[] TableMaterial = new Material[] { new Material(Shader.Find("Sprites/Default")) };

	private bool isPlaying;

	public bool AnimationPlay(int No, int TimesPlay, int FrameInitial, float RateTime, PlayStyle KindStylePlay, string LabelRangeStart, int FrameRangeOffsetStart, string LabelRangeEnd, int FrameRangeOffsetEnd)
	{
		isPlaying = true;
		return true;
	}

	public bool AnimationStop()
	{
		isPlaying = false;
		return true;
	}

	public bool AnimationCheckPlay()
	{
		return isPlaying;
	}

	void Update()
	{
		isPlaying = false;
	}
}
