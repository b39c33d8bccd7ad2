// Stand-in for the Unity engine: time, screen, input and saved preferences. The host's side
// (Host.cs) sets what the device would.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// This starts at 1280 by 720 here and changes only when the host sets it, whereas Unity
		/// reports the device's actual screen.
		/// </summary>
		public static int width { get; internal set; } = 1280;

		public static int height { get; internal set; } = 720;
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;

		public Vector2 position;

		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }

		internal static bool mouseDown;

		internal static bool mouseUp;

		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		// The left button only: it stands for the finger.
		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mouseUp;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		internal static void EndFrame()
		{
			mouseDown = false;
			mouseUp = false;
			keysDown.Clear();
		}
	}

	// Kept in memory only: a new process starts with none.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }

		public static void SetFloat(string key, float value) { values[key] = value; }

		public static void SetString(string key, string value) { values[key] = value; }

		/// <summary>
		/// Does nothing here, whereas Unity writes changed preferences to disk.
		/// </summary>
		public static void Save()
		{
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}
}
