/*
 * Stands in for the Unity engine (not Unity itself): time, screen, input, GUI, logging, saved
 * preferences, resources and the application, with only the members that the scripts call.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

public static class Time {
	public static float timeScale = 1;
	public static float deltaTime { get; internal set; }
	public static float time { get; internal set; }
	public static float fixedTime { get { return time; } }
}

public static class Screen {
	public static int width { get { return 480; } }
	public static int height { get { return 800; } }
}

public enum KeyCode { Escape }

public static class Input {
	public static Vector3 mousePosition;
	public static bool GetKeyDown(string name) { return Host.key == name; }
	public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLower()); }
}

public class GUIStyle { public string name; }
public class GUISkin : Object {}

// A button is true when the frame's click lies in its rect; the first button hit uses the click.
public static class GUI {
	public static GUISkin skin;
	public static bool Button(Rect rect, string text) { return Button(rect, text, null); }
	public static bool Button(Rect rect, string text, GUIStyle style) {
		Host.draw("button", text != string.Empty || style == null ? text : style.name, rect);
		if(Host.click == null || !rect.Contains(Host.click.Value))
			return false;
		Host.click = null;
		return true;
	}
	public static void Label(Rect rect, string text) { Host.draw("label", text, rect); }
}

public static class Debug {
	public static void Log(object message) { Host.output("" + message); }
}

// Kept in a file in the working directory, a "key<TAB>value" line each.
public static class PlayerPrefs {
	public static string path = "PlayerPrefs.txt";
	static Dictionary<string, string> prefs;

	static Dictionary<string, string> all() {
		if(prefs == null) {
			prefs = new Dictionary<string, string>();
			if(File.Exists(path))
				foreach(string line in File.ReadAllLines(path))
					prefs[line.Split('\t')[0]] = line.Substring(line.IndexOf('\t') + 1);
		}
		return prefs;
	}
	internal static void reload() { prefs = null; }
	public static bool HasKey(string key) { return all().ContainsKey(key); }
	public static string GetString(string key, string defaultValue) {
		string value;
		return all().TryGetValue(key, out value) ? value : defaultValue;
	}
	public static void SetString(string key, string value) {
		all()[key] = value;
		List<string> lines = new List<string>();
		foreach(KeyValuePair<string, string> pair in prefs)
			lines.Add(pair.Key + "\t" + pair.Value);
		File.WriteAllLines(path, lines);
	}
}

public static class Resources {
	public static Object Load(string path) {
		Object found;
		return Host.resources.TryGetValue(path, out found) ? found : null;
	}
	public static Object Load(string path, Type type) { return Load(path); }
	public static void UnloadUnusedAssets() {}
}

public static class Application {
	public static void LoadLevel(string name) { Host.next_level = name; }
	public static void Quit() { Host.quit(); }
	public static void OpenURL(string url) { Host.output("open " + url); }
}

}
