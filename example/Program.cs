// The console host: does Unity's part. It loads a scene, runs frames of 1/30 s and hands the game the
// player's presses, keys and joystick, one command a line on standard input:
//   click <object> <method> [value]   key <KeyCode>   stick <value>   wait <seconds>   screen
// At the end of input PlayerPrefs are saved to playerprefs.txt, which the next start reads.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public const float FrameTime = 1f / 30f;

	public static void Main(string[] args)
	{
		Scenes.Register();
		UnityPlayer.PrefsFile = "playerprefs.txt";
		UnityPlayer.LoadScene(args.Length > 0 ? args[0] : "MainMenuScene");
		UnityPlayer.Frame(FrameTime);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string error = words.Length > 0 ? Run(words[0], words.Skip(1).ToArray()) : null;
			if (error != null) Console.WriteLine(error);
		}
		PlayerPrefs.Save();
	}

	/// <summary>Runs one command; returns a line to show when the command could not be carried out.</summary>
	public static string Run(string command, params string[] args)
	{
		float value;
		switch (command)
		{
			case "click": return args.Length < 2 ? "usage: click <object> <method> [value]" : Click(args[0], args[1], args.Length > 2 ? string.Join(" ", args.Skip(2)) : null);
			case "key":
				KeyCode key;
				if (args.Length < 1 || !Enum.TryParse(args[0], out key)) return "unknown key";
				UnityPlayer.SetKeys(key);
				UnityPlayer.Frame(FrameTime);
				UnityPlayer.SetKeys();
				UnityPlayer.Frame(FrameTime);
				return null;
			case "stick":
				var stick = UnityEngine.Object.FindObjectOfType<ETCJoystick>();
				if (stick == null) return "no joystick on the screen";
				if (!Number(args, out value)) return "usage: stick <value>";
				stick.Touch(value);
				return null;
			case "wait":
				if (!Number(args, out value)) return "usage: wait <seconds>";
				Wait(value);
				return null;
			case "screen": Screen(); return null;
		}
		return "unknown command: " + command;
	}

	static bool Number(string[] args, out float value)
	{
		value = 0f;
		return args.Length > 0 && float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) UnityPlayer.Frame(FrameTime);
	}

	// A press of the button wired to that method, in one frame: the method is looked up on the scripts of that
	// active object and then of its parents; a button that can't be pressed calls nothing.
	public static string Click(string objectName, string method, string value = null)
	{
		GameObject go = GameObject.Find(objectName);
		if (go == null) return "no active object " + objectName;
		Button button = go.GetComponent<Button>();
		if (button != null && !button.interactable) return objectName + " can't be pressed";
		for (Transform t = go.transform; t != null; t = t.parent)
			foreach (MonoBehaviour script in t.gameObject.GetComponents<MonoBehaviour>())
			{
				MethodInfo m = script.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (value == null ? 0 : 1));
				if (m == null) continue;
				object[] arg;
				try { arg = value == null ? new object[0] : new[] { Convert.ChangeType(value, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) }; }
				catch (Exception) { return "can't turn " + value + " into the " + m.GetParameters()[0].ParameterType.Name + " that " + method + " takes"; }
				try { m.Invoke(script, arg); }
				catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
				UnityPlayer.Frame(FrameTime);
				return null;
			}
		return "no button for " + method + " on " + objectName;
	}

	// What the screen shows: each active object with a label, a button or a bar.
	static void Screen()
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
		{
			Text text = go.GetComponent<Text>();
			Button button = go.GetComponent<Button>();
			Image image = go.GetComponent<Image>();
			if (text != null) Console.WriteLine(go.name + ": \"" + text.text + "\"");
			if (button != null) Console.WriteLine(go.name + ": button" + (button.interactable ? "" : " (can't be pressed)"));
			if (image != null) Console.WriteLine(go.name + ": bar " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
		}
	}
}
