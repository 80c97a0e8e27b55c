// Stand-in for UnityEngine.Time (Unity engine): simulated time, advanced by EngineLoop.Step in fixed frames of 1/30 s.
namespace UnityEngine
{
	public static class Time
	{
		public const float FrameSeconds = 1f / 30f;
		internal static float scaledTime, unscaled, levelLoadTime;
		internal static int frames;
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime => FrameSeconds * timeScale;
		public static float unscaledDeltaTime => FrameSeconds;
		public static float smoothDeltaTime => deltaTime;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedUnscaledDeltaTime => fixedDeltaTime;
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static float time => scaledTime;
		public static float unscaledTime => unscaled;
		public static float fixedTime => scaledTime;
		public static float realtimeSinceStartup => unscaled;
		public static float timeSinceLevelLoad => scaledTime - levelLoadTime;
		public static int frameCount => frames;
		public static int captureFramerate { get; set; }
		internal static void Advance() { frames++; scaledTime += deltaTime; unscaled += FrameSeconds; }
		internal static void Reset() { frames = 0; scaledTime = unscaled = levelLoadTime = 0f; timeScale = 1f; }
	}
}
