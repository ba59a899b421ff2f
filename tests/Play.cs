// Drives the example's scenes on the engine stand-in's frames, as the program does.
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play {
	public static List<string> printed = new List<string>();

	static Play() {
		Scenes.register();
		Host.output = printed.Add;
	}

	// A new run of the program; the save is kept only when asked.
	public static void start(string level, bool keep_save = false) {
		if(!keep_save) File.Delete(PlayerPrefs.path);
		TitleMouse.continue_flag = false;
		printed.Clear();
		Host.start(level);
	}

	public static void wait(float seconds) {
		for(float t = 0; t < seconds; t += 0.02f) Host.frame();
	}

	// Runs frames until done, 60 seconds at most.
	public static void until(System.Func<bool> done) {
		for(int ii = 0; ii < 3000 && !done(); ii++) Host.frame();
	}

	public static void click(float x, float y) {
		Host.clickAt(x, y);
		Host.frame();
	}

	public static void key(string name) {
		Host.key = name;
		Host.frame();
	}

	// The coin level once Score has dropped its first items.
	public static Score game() {
		start("coin");
		wait(0.2f);
		return find<Score>("Score");
	}

	public static T find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	// Takes every item off the field.
	public static void clear() {
		foreach(string tag in new[] { "Coin", "Role", "Dia", "Chest", "Boss" })
			foreach(GameObject item in GameObject.FindGameObjectsWithTag(tag))
				Object.Destroy(item);
	}

	// A copy of the item, in the pocket (WinPanel) from the next frame.
	public static GameObject pocket(Transform item) {
		Transform copy = (Transform)Object.Instantiate(item);
		copy.position = GameObject.Find("WinPanel").transform.position;
		return copy.gameObject;
	}

	public static int count(string tag) {
		return GameObject.FindGameObjectsWithTag(tag).Length;
	}

	// The digits a NumberOwner holds, shown or not.
	public static string digits(string name) {
		return string.Concat(find<NumberOwner>(name).panels.Select(panel => panel.getNo()));
	}

	public static bool drawn(string start) {
		return Host.drawn.Any(line => line.StartsWith(start));
	}
}
