// Stand-in for Unity's engine, not Unity itself: touch, key, axis and tilt input, which the host
// sets for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape, PageUp, PageDown }

	public struct Touch
	{
		/// <summary>In screen pixels, origin bottom-left.</summary>
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>Keys pressed down this frame, by Unity's key names ("escape", "page up").</summary>
		public static HashSet<string> keys = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Touch[] touches { get; set; } = new Touch[0];
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }

		public static bool GetKeyDown(string name) { return keys.Contains(name); }

		public static bool GetKeyDown(KeyCode key)
		{
			return GetKeyDown(key == KeyCode.Escape ? "escape" : key == KeyCode.PageUp ? "page up" : "page down");
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}
	}
}
