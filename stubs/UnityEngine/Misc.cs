// Stand-in for the Unity engine (UnityEngine): time, input, screen, application, player prefs, resources, debug log, GUI, WWW, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		internal static int frameCount;
	}

	/// <summary>
	/// Lists fewer keys than Unity's KeyCode, so other names fail to parse; the values listed match
	/// Unity's.
	/// </summary>
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt
	}

	// held states come from the host; Down/Up are the changes since the frame before
	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		internal static bool[] mouse = new bool[3], lastMouse = new bool[3];
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && lastKeys.Contains(key); }
		public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return GetMouseButton(button) && !lastMouse[button]; }
		public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && !mouse[button] && lastMouse[button]; }

		/// <summary>
		/// An axis that was never set gives 0 here, unlike Unity, which throws for an axis not set
		/// up.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		internal static void EndFrame()
		{
			lastKeys = new HashSet<KeyCode>(keys);
			Array.Copy(mouse, lastMouse, 3);
		}
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1024 by 768 unless set, where Unity reports the real window size.
		/// </summary>
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isLoadingLevel { get { return Engine.pendingLevel != null; } }
		public static int levelCount { get { return Engine.scenes.Count; } }
		public static bool isEditor { get; internal set; }
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;

		// queued to the end of the frame; at once when no frame is running
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestLoad(levelName); }

		// no browser here: the address goes to the log
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	// one `key=value` a line in a plain text file, written on each change
	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		/// <summary>
		/// Only int values are kept; Unity's PlayerPrefs also stores floats and strings.
		/// </summary>
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null) Load();
				return values;
			}
		}

		internal static void SetFile(string path)
		{
			file = path;
			Load();
		}

		static void Load()
		{
			values = new Dictionary<string, int>();
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				int eq = line.LastIndexOf('=');
				int value;
				if (eq > 0 && int.TryParse(line.Substring(eq + 1), out value)) values[line.Substring(0, eq)] = value;
			}
		}

		static void Save()
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(file));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			// Writes the file at once, where Unity writes its prefs at quit or on
			// PlayerPrefs.Save.
			Save();
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text = "") { this.text = text; }

		public string text { get; private set; }
	}

	public static class Resources
	{
		// a TextAsset from Resources/<path>.* beside the game's assembly; null when missing
		public static Object Load(string path, Type systemTypeInstance)
		{
			// Any type other than TextAsset gives null, unlike Unity, which loads any asset type.
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string fileName = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, fileName + ".*"))
				return new TextAsset(File.ReadAllText(f)) { name = fileName };
			return null;
		}

		/// <summary>
		/// Done at once, unlike Unity, which unloads over later frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	// "[level] message" lines to EngineHost.LogWriter
	public static class Debug
	{
		public static void Log(object message) { Write(LogType.Log, message); }
		/// <summary>
		/// The context object is ignored; Unity uses it to highlight the object in the editor.
		/// </summary>
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }

		/// <summary>
		/// Draws nothing, unlike Unity, which draws in the scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

		internal static void Write(LogType type, object message)
		{
			TextWriter w = EngineHost.LogWriter;
			if (w != null) w.WriteLine("[" + type + "] " + (message ?? "Null"));
		}
	}

	public static class GUI
	{
		public static void Label(Rect position, string text) { EngineHost.GuiLabels.Add(text); }

		// true in the frame in which the host pressed that caption
		public static bool Button(Rect position, string text)
		{
			EngineHost.GuiButtons.Add(text);
			return Engine.pressedCaption != null && Engine.pressedCaption == text;
		}
	}

	// only file:// addresses; loaded the frame after it was asked for
	public class WWW
	{
		readonly int frame;
		readonly string fileError;

		WWW(string url)
		{
			frame = Time.frameCount;
			if (!url.StartsWith("file://")) fileError = "Only file:// addresses can be loaded here: " + url;
			else if (!File.Exists(url.Substring(7))) fileError = "Couldn't open file " + url.Substring(7);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public bool isDone { get { return Time.frameCount > frame; } }
		public string error { get { return isDone ? fileError : null; } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public readonly string tooltip;

		public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
	}
}
