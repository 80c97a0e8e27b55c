// Stands in for iTween (the tweening library): only the ease and loop kinds that src/AnimationCore.cs names.
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	public enum LoopType
	{
		none
	}
}
