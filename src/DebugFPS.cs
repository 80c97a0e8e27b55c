/*
 * Shows frames per second in a Text and in the log, averaged over windows of at least half a
 * second of real time.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugFPS : MonoBehaviour {

	int frameCount;
	float prevTime;

	[SerializeField]
	Text FPSText;
	string FPS = "FPS:";

	void Start()
	{
		frameCount = 0;
		prevTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		++frameCount;
		float time = Time.realtimeSinceStartup - prevTime;

		// Example: 30 frames over 0.5 s gives 60.
		if (time >= 0.5f)
		{
			Debug.LogFormat("{0}fps", (frameCount / time));
			FPSText.text = FPS + (frameCount / time).ToString();
			frameCount = 0;
			prevTime = Time.realtimeSinceStartup;
		}



	}


}
