// Stand-in for UnityEngine.Time (Unity engine): simulated time, advanced by EngineLoop.Step in fixed frames of 1/30 s.
namespace UnityEngine
{
	public static class Time
	{
		const float FrameSeconds = 1f / 30f;
		static float scaledTime, unscaledTime;
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime => FrameSeconds * timeScale;
		public static float time => scaledTime;
		public static float realtimeSinceStartup => unscaledTime;
		public static int frameCount { get; private set; }
		internal static void Advance() { frameCount++; scaledTime += deltaTime; unscaledTime += FrameSeconds; }
		internal static void Reset() { frameCount = 0; scaledTime = unscaledTime = 0f; timeScale = 1f; }
	}
}
