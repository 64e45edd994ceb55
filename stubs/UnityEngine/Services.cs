// Stand-in for the Unity engine: Time, Debug, PlayerPrefs, Input, Application, scene loading, Resources and Screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs
	{
		internal static string file;
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }

		// One line a key: its kind (i, f or s), the key and the value, separated by tabs.
		public static void Save()
		{
			// Values reach the file only when Save is called, since Quit writes nothing; Unity
			// also writes PlayerPrefs to disk when the application quits.
			if (file == null) return;
			File.WriteAllLines(file, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t"
				+ Convert.ToString(p.Value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n")));
		}

		internal static void Load()
		{
			values.Clear();
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] parts = line.Split(new[] { '\t' }, 3);
				if (parts.Length < 3) continue;
				string text = parts[2].Replace("\\n", "\n").Replace("\\\\", "\\");
				if (parts[0] == "i") values[parts[1]] = int.Parse(text, CultureInfo.InvariantCulture);
				else if (parts[0] == "f") values[parts[1]] = float.Parse(text, CultureInfo.InvariantCulture);
				else values[parts[1]] = text;
			}
		}
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return UnityPlayer.held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return UnityPlayer.held.Contains(key) && !UnityPlayer.previous.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !UnityPlayer.held.Contains(key) && UnityPlayer.previous.Contains(key); }
	}

	public static class Application
	{
		public static string bundleIdentifier { get; set; }
		public static string productName { get; set; }
		public static int loadedLevel { get { return UnityPlayer.loadedLevel; } }
		public static string loadedLevelName { get { return UnityPlayer.loadedLevelName; } }

		// The scene loads at the end of the frame.
		public static void LoadLevel(string name) { UnityPlayer.RequestLoad(name); }
		public static void LoadLevel(int index) { UnityPlayer.RequestLoad(index); }
		/// <summary>
		/// The link is only logged here, where Unity would open it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>
		/// The operation is finished at once here, while Unity unloads over the following frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { progress = 1f, isDone = true }; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes in this stub; Unity gives the actual size of the window or screen.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Progress rises over a few frames, then the scene loads at the end of a frame.
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			UnityPlayer.CheckScene(sceneName);
			var op = new AsyncOperation { sceneName = sceneName };
			UnityPlayer.loadOperations.Add(op);
			return op;
		}
	}
}
