// Stand-in for UnityEngine.Input, Touch, KeyCode, Screen and SystemInfo (Unity engine): headless, so no key, mouse or
// finger is down (the player taps through the UI's events instead); the screen is a phone's portrait size.
using System;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		public static int touchCount => 0;
		public static Vector3 mousePosition => Vector3.zero;
		public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetKeyDown(KeyCode key) => false;
		public static bool GetKeyUp(KeyCode key) => false;
	}

	public enum KeyCode { A = 97, D = 100, Mouse0 = 323 }

	public static class Screen
	{
		public static int width => 750;
	}

	public static class SystemInfo
	{
		public static string operatingSystem => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
	}
}
