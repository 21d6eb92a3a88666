// Stand-in for Unity's engine (UnityEngine), not Unity itself: the application, time, screen, input, saved
// preferences and log that the game's scripts use. The host (the example) feeds the input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		English,
		Japanese,
		Russian,
		Chinese,
		Italian,
		Spanish,
		Korean,
		Turkish,
		Portuguese
	}

	public sealed class AsyncOperation { }

	public static class Application
	{
		static readonly string[] languageCodes = { "en", "ja", "ru", "zh", "it", "es", "ko", "tr", "pt" };

		// the game runs as on a phone
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }

		// the current UI culture's language, English where it matches none
		public static SystemLanguage systemLanguage
		{
			get { return (SystemLanguage)Math.Max(0, Array.IndexOf(languageCodes, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)); }
		}

		public static void LoadLevel(string name)
		{
			Host.nextScene = name;
		}

		/// <summary>
		/// Only queues the scene as LoadLevel does; the returned object has no members, where
		/// Unity's reports isDone and progress.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			return new AsyncOperation();
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		/// <summary>
		/// Follows the game clock that the host advances, rather than wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 960 by 640 screen, where Unity reports the real one.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static bool autorotateToPortrait = true;
		public static bool autorotateToPortraitUpsideDown = true;
		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;
		public static int sleepTimeout;
	}

	public enum KeyCode
	{
		None,
		Escape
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
		public Vector2 deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	// fed by the host: the touches and key of the current frame, and the phone's tilt
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static KeyCode keyDown;
		public static Vector3 acceleration;

		public static int touchCount { get { return touches.Length; } }
		/// <summary>
		/// Always zero here, like the button and axis queries below, which give false and 0; Unity
		/// reads real devices.
		/// </summary>
		public static Vector3 mousePosition { get { return Vector3.zero; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keyDown == key;
		}

		public static bool GetButtonDown(string buttonName)
		{
			return false;
		}

		public static bool GetButtonUp(string buttonName)
		{
			return false;
		}

		public static float GetAxis(string axisName)
		{
			return 0;
		}
	}

	// kept in the file that PLAYERPREFS_FILE names (PlayerPrefs.txt by default): read at start, written by Save and on quit
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static string path
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; }
		}

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(path))
				return;
			foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t')))
			{
				if (line[1] == "int")
					values[line[0]] = int.Parse(line[2], CultureInfo.InvariantCulture);
				else if (line[1] == "float")
					values[line[0]] = float.Parse(line[2], CultureInfo.InvariantCulture);
				else
					values[line[0]] = line[2];
			}
		}

		public static void Save()
		{
			File.WriteAllLines(path, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : v.Value is float ? "float" : "string") + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}
}
