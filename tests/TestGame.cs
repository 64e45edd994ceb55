using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game in the host's scenes as a player would: a fresh start, presses, frames, and what the screen shows.
/// </summary>
static class TestGame
{
	static StringWriter output;

	static TestGame() { Scenes.Register(); }

	/// <summary>
	/// A fresh start of the app in a scene: every object gone, static state as at launch, PlayerPrefs cleared.
	/// beforeLoad runs before the scene is built (stored values, the launch notification), setup after it is built
	/// and before its first frame (inspector values).
	/// </summary>
	public static void Start(string scene = "MainMenuScene", Action beforeLoad = null, Action setup = null)
	{
		UnityPlayer.Quit();
		foreach (Assembly a in new[] { typeof(GameController).Assembly, typeof(UM_AdManager).Assembly })
			foreach (Type t in a.GetTypes().SelectMany(t => new[] { t, t.BaseType }).Where(t => t != null && !t.ContainsGenericParameters).Distinct())
				if (t.Namespace == null || !t.Namespace.StartsWith("UnityEngine") || t.Namespace == "UnityEngine.Advertisements")
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		PlayerPrefs.DeleteAll();
		if (beforeLoad != null) beforeLoad();
		output = new StringWriter();
		Console.SetOut(output);
		UnityPlayer.LoadScene(scene);
		if (setup != null) setup();
		UnityPlayer.Frame(Program.FrameTime);
	}

	/// <summary>Everything printed since the start (or since the last Clear).</summary>
	public static string Log { get { return output.ToString(); } }
	public static void ClearLog() { output.GetStringBuilder().Clear(); }

	public static void Wait(float seconds) { Program.Wait(seconds); }
	public static void Click(string objectName, string method, string value = null) { Assert.Null(Program.Click(objectName, method, value)); }
	public static void Key(KeyCode key) { Assert.Null(Program.Run("key", key.ToString())); }

	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	public static bool Shown(string name) { return GameObject.Find(name) != null; }
	public static string Label(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	public static int Wallet { get { return Constants.GetTotalCash(); } }
}
