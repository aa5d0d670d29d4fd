// Stand-in for the Unity engine: time, input, screen, application, logging, saved settings, web requests and yields.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, realtimeSinceStartup;
		public static float timeScale = 1f;
		public static float timeSinceLevelLoad => time - Engine.levelLoadTime;
	}

	public enum KeyCode { None = 0, Return = 13, Escape = 27, KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public TouchPhase phase; }

	public static class Input
	{
		internal static readonly List<KeyCode> pressedKeys = new List<KeyCode>();
		static readonly HashSet<string> pressedButtons = new HashSet<string>();
		/// <summary>Presses a key, or a button such as Jump or Reset, for the next frame.</summary>
		public static void Press(KeyCode key) { pressedKeys.Add(key); }
		public static void Press(string button) { pressedButtons.Add(button); }
		internal static void Clear() { pressedKeys.Clear(); pressedButtons.Clear(); }

		public static bool GetKeyDown(KeyCode key) { return pressedKeys.Contains(key); }
		public static bool GetButtonDown(string buttonName) { return pressedButtons.Contains(buttonName); }
		public static bool anyKeyDown => pressedKeys.Count > 0 || pressedButtons.Count > 0;
		public static int touchCount => 0;
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
		public static bool showCursor = true;
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void LoadLevel(int index) { Engine.RequestLevel(Engine.levels[index]); }
		public static void Quit() { Engine.quit = true; }
		/// <summary>
		/// The URL is only recorded in a list here, while Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.openedUrls.Add(url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		/// <summary>
		/// This and the Gizmos draw methods below have empty bodies and draw nothing, unlike Unity,
		/// which draws the lines, cubes and icons in the editor views.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawIcon(Vector3 center, string name) { }
	}

	/// <summary>Saved settings, kept in a file of key, kind and value lines whose path the host sets.</summary>
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.txt";
		static Dictionary<string, (char kind, string value)> prefs;

		static Dictionary<string, (char kind, string value)> Prefs()
		{
			if (prefs != null) return prefs;
			prefs = new Dictionary<string, (char, string)>();
			if (File.Exists(path))
				foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t', 3)).Where(f => f.Length == 3))
					prefs[f[0]] = (f[1][0], f[2]);
			return prefs;
		}
		/// <summary>Forgets what was read, so the file is read again as at a new start.</summary>
		public static void Reload() { prefs = null; }

		static string Get(string key, char kind) { return Prefs().TryGetValue(key, out var v) && v.kind == kind ? v.value : null; }
		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
		public static void SetInt(string key, int value) { Prefs()[key] = ('i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Prefs()[key] = ('f', value.ToString("R", CultureInfo.InvariantCulture)); }
		/// <summary>
		/// Tabs and line breaks are turned into spaces so the value fits on one line of the file;
		/// Unity stores the string unchanged.
		/// </summary>
		public static void SetString(string key, string value) { Prefs()[key] = ('s', value.Replace('\t', ' ').Replace('\n', ' ')); }
		public static void Save() { File.WriteAllLines(path, Prefs().Select(p => p.Key + "\t" + p.Value.kind + "\t" + p.Value.value)); }
	}

	/// <summary>An HTTP GET of the URL on a background thread; HttpClient sends it through HTTP_PROXY when that is set.</summary>
	public class WWW
	{
		readonly Task<string> request;
		static int inFlight;
		/// <summary>How many requests have not been answered yet, for a host that lets them finish before game time goes on.</summary>
		public static int pending => inFlight;
		public WWW(string url)
		{
			System.Threading.Interlocked.Increment(ref inFlight);
			request = Task.Run(async () =>
			{
				try
				{
					using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
						return await client.GetStringAsync(url);
				}
				finally { System.Threading.Interlocked.Decrement(ref inFlight); }
			});
		}
		public bool isDone => request.IsCompleted;
		public string error => !request.IsCompleted ? null : request.IsFaulted ? request.Exception.GetBaseException().Message : null;
		public string text => request.IsCompletedSuccessfully ? request.Result : "";
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}

	public class YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public class ContextMenu : Attribute
	{
		public string itemName;
		public ContextMenu(string itemName) { this.itemName = itemName; }
	}
	public class ExecuteInEditMode : Attribute { }
	public class HideInInspector : Attribute { }
}
