// Stand-in for the Unity engine: time, input, screen, prefs, log, application, downloads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum KeyCode { None, Escape }
	public enum SystemLanguage { English, Russian, German, French, Spanish, Italian, Portuguese, Unknown }

	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	/// <summary>Game time: each frame is 1/60 s times timeScale.</summary>
	public static class Time
	{
		public static float time, deltaTime, unscaledTime, unscaledDeltaTime, timeSinceLevelLoad;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = timeSinceLevelLoad = 0; timeScale = 1; }
	}

	/// <summary>Set by the player; the button flags last one frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp, escape;
		/// <summary>
		/// In this stub only button 0 and Escape can ever read as pressed. Unity reports any button
		/// or key.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escape; }
		internal static void Clear() { mouseDown = mouseUp = escape = false; }
	}

	/// <summary>The size comes from the SCREEN_WIDTH and SCREEN_HEIGHT settings (1280 x 720).</summary>
	public static class Screen
	{
		public static int width { get { return Engine.Setting("SCREEN_WIDTH", 1280); } }
		public static int height { get { return Engine.Setting("SCREEN_HEIGHT", 720); } }
	}

	/// <summary>Kept in a file (the PREFS_FILE setting), written on each change.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string path;

		internal static void Load(string file)
		{
			path = file;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}

		static void Set(string key, string value)
		{
			values[key] = value;
			Save();
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); Save(); }
		public static void Save() { var lines = new List<string>(); foreach (var kv in values) lines.Add(kv.Key + "\t" + kv.Value); File.WriteAllLines(path, lines); }
		public static string GetString(string key, string defaultValue = "") { string v; return values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { int v; return values.ContainsKey(key) && int.TryParse(values[key], out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key, float defaultValue = 0) { float v; return values.ContainsKey(key) && float.TryParse(values[key], NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
	}

	/// <summary>The log goes to Debug.Writer (standard error unless the player says otherwise).</summary>
	public static class Debug
	{
		public static TextWriter Writer = Console.Error;
		public static void Log(object message) { Writer.WriteLine(message); }
		public static void LogError(object message) { Writer.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Writer.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }

		/// <summary>From LANG, e.g. ru_RU.UTF-8 gives Russian.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				var lang = (Environment.GetEnvironmentVariable("LANG") ?? "").ToLowerInvariant();
				string[] codes = { "en", "ru", "de", "fr", "es", "it", "pt" };
				for (int i = 0; i < codes.Length; i++) if (lang.StartsWith(codes[i])) return (SystemLanguage)i;
				return SystemLanguage.Unknown;
			}
		}

		public static void Quit() { Engine.QuitRequested = true; }
		public static void OpenURL(string url) { Engine.Out.WriteLine("[open url] " + url); }
		/// <summary>The scene loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingScene = name; }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.pendingScene = name;
			return Engine.pendingLoad = new AsyncOperation();
		}
	}

	public class AsyncOperation
	{
		/// <summary>
		/// This is ignored in this stub, so the scene always activates. In Unity, false holds the
		/// load before activation.
		/// </summary>
		public bool allowSceneActivation;
		public bool isDone;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// A real HTTP GET; http_proxy points the fixed server names at this machine. A coroutine that
	/// waits on it holds the frame loop until it is done.
	/// </summary>
	public class WWW : IDisposable
	{
		readonly System.Threading.Tasks.Task<string> task;
		readonly HttpClient client;
		public string text = "";
		public string error;
		bool waited;

		public WWW(string url)
		{
			var proxy = Environment.GetEnvironmentVariable("http_proxy");
			var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
			if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
			client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(5) };
			task = client.GetStringAsync(url);
		}

		public bool isDone { get { return task.IsCompleted; } }

		internal void Wait()
		{
			if (waited) return;
			waited = true;
			try { text = task.GetAwaiter().GetResult(); }
			catch (Exception e) { error = e.Message; }
		}

		public void Dispose() { client.Dispose(); }
	}
}
