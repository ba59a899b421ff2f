/*
 * Stands in for the Unity engine's player loop (not Unity itself): the host side that the example
 * and the tests drive. It builds levels, runs frames of 1/50 s (Start, FixedUpdate, plain physics
 * and triggers, Update, coroutines, OnGUI twice), takes a click, a key or a pause, and prints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine {

public static class Host {
	public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
	public static Dictionary<string, Object> resources = new Dictionary<string, Object>();
	public static Action<string> output = Console.WriteLine;
	// The buttons and labels of the last frame, a line each.
	public static List<string> drawn = new List<string>();
	public static bool quitted;
	public static Vector3? click;
	public static string key;
	internal static string next_level;
	internal static List<GameObject> scene = new List<GameObject>();
	internal static List<KeyValuePair<Object, float>> later = new List<KeyValuePair<Object, float>>();

	class Routine { public MonoBehaviour owner; public IEnumerator body; public float wake; public int frame; }
	static List<Routine> routines = new List<Routine>();
	static HashSet<Tuple<Collider, Collider>> inside = new HashSet<Tuple<Collider, Collider>>();
	static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
	static int frame_count;
	static string last_drawn = string.Empty;

	// A new run: saved preferences are read again and the level is built.
	public static void start(string level) {
		Time.timeScale = 1;
		quitted = false;
		PlayerPrefs.reload();
		load(level);
	}

	static void load(string level) {
		foreach(GameObject go in scene)
			go.destroyed = true;
		scene.Clear();
		routines.Clear();
		later.Clear();
		inside.Clear();
		next_level = null;
		output("level " + level);
		levels[level]();
	}

	// Takes the object and its children out of the scene, to be copied by Instantiate.
	public static Transform prefab(GameObject go) {
		scene.Remove(go);
		foreach(Transform child in go.transform.children)
			prefab(child.gameObject);
		return go.transform;
	}

	public static void clickAt(float x, float y) {
		click = new Vector3(x, y, 0);
		Input.mousePosition = click.Value;
	}

	public static void pause() { broadcast("OnApplicationPause", true); }

	internal static void quit() {
		if(quitted) return;
		broadcast("OnApplicationQuit", null);
		output("quit");
		quitted = true;
	}

	public static void frame() {
		frame_count++;
		Time.deltaTime = 0.02f * Time.timeScale;
		Time.time += Time.deltaTime;
		foreach(MonoBehaviour script in scripts())
			if(script && !script.started) {
				script.started = true;
				IEnumerator routine = call(script, "Start", null) as IEnumerator;
				if(routine != null) startCoroutine(script, routine);
			}
		if(Time.deltaTime > 0) {
			broadcast("FixedUpdate", null);
			physics();
		}
		broadcast("Update", null);
		foreach(Routine routine in routines.ToArray())
			if(routine.frame < frame_count && routine.wake <= Time.time) step(routine);
		// Newest first, so a panel opened over others takes the click. Twice, as the engine's layout
		// and repaint passes; the last pass is what is drawn.
		List<MonoBehaviour> all = scripts();
		all.Reverse();
		for(int pass = 0; pass < 2; pass++) {
			drawn.Clear();
			foreach(MonoBehaviour script in all)
				if(script) call(script, "OnGUI", null);
		}
		string now = string.Join("\n", drawn);
		if(now != last_drawn && now != string.Empty) output(now);
		last_drawn = now;
		click = null;
		key = null;
		foreach(KeyValuePair<Object, float> pair in later.ToArray())
			if(pair.Value <= Time.time) {
				later.Remove(pair);
				destroy(pair.Key);
			}
		scene.RemoveAll(go => !go);
		if(next_level != null) load(next_level);
	}

	static void physics() {
		List<Collider> colliders = new List<Collider>();
		foreach(GameObject go in scene.ToArray()) {
			Rigidbody body = go.rigidbody;
			if(body && !body.isKinematic) {
				if(body.useGravity) body.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
				go.transform.position += body.velocity * Time.deltaTime;
			}
			Collider collider = go.GetComponent<Collider>();
			if(collider) colliders.Add(collider);
		}
		HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
		foreach(Collider trigger in colliders)
			foreach(Collider other in colliders)
				if(trigger.isTrigger && trigger && other && other != trigger && other.attachedRigidbody
						&& trigger.holds(other.transform.position)) {
					Tuple<Collider, Collider> pair = Tuple.Create(trigger, other);
					now.Add(pair);
					send(trigger.gameObject, inside.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter", other);
				}
		inside = now;
	}

	static List<MonoBehaviour> scripts() {
		List<MonoBehaviour> all = new List<MonoBehaviour>();
		foreach(GameObject go in scene.ToArray())
			if(go) foreach(Component component in go.components)
				if(component is MonoBehaviour) all.Add((MonoBehaviour)component);
		return all;
	}

	static void broadcast(string method, object value) {
		foreach(MonoBehaviour script in scripts())
			if(script) call(script, method, value);
	}

	internal static void send(GameObject go, string method, object value) {
		foreach(Component component in go.components.ToArray())
			if(component is MonoBehaviour && component) call((MonoBehaviour)component, method, value);
	}

	// Calls a script's method by name, public or not, with the value when it takes one.
	// An exception is printed, as the engine logs it, and the game goes on.
	internal static object call(MonoBehaviour script, string method, object value) {
		Type type = script.GetType();
		MethodInfo info;
		if(!methods.TryGetValue(type.FullName + "." + method, out info))
			methods[type.FullName + "." + method] = info
				= type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if(info == null) return null;
		try {
			return info.Invoke(script, info.GetParameters().Length == 0 ? null : new object[] { value });
		} catch(TargetInvocationException e) {
			output(e.InnerException.ToString());
			return null;
		}
	}

	// Runs to its first yield now; yield 0 or null waits a frame, WaitForSeconds scaled time.
	internal static void startCoroutine(MonoBehaviour owner, IEnumerator body) {
		Routine routine = new Routine { owner = owner, body = body };
		routines.Add(routine);
		step(routine);
	}

	static void step(Routine routine) {
		routine.frame = frame_count;
		bool more = false;
		try {
			more = routine.owner && routine.body.MoveNext();
		} catch(Exception e) {
			output(e.ToString());
		}
		if(!more) {
			routines.Remove(routine);
			return;
		}
		WaitForSeconds wait = routine.body.Current as WaitForSeconds;
		routine.wake = wait == null ? 0 : Time.time + wait.seconds;
	}

	internal static void draw(string kind, string text, Rect r) {
		drawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0.#} {3:0.#} {4:0.#} {5:0.#}",
			kind, text, r.x, r.y, r.width, r.height));
	}

	internal static Object instantiate(Object original) {
		Component component = original as Component;
		GameObject source = component != null ? component.gameObject : (GameObject)original;
		GameObject copy = clone(source, null);
		return component == null ? (Object)copy : copy.components[source.components.IndexOf(component)];
	}

	static GameObject clone(GameObject source, Transform parent) {
		GameObject copy = new GameObject(source.name);
		copy.tag = source.tag;
		copy.layer = source.layer;
		copy.transform.parent = parent;
		copy.transform.localPosition = source.transform.localPosition;
		copy.transform.localEulerAngles = source.transform.localEulerAngles;
		copy.transform.localScale = source.transform.localScale;
		foreach(Component component in source.components)
			if(!(component is Transform)) copy.attach(component.copy());
		foreach(Transform child in source.transform.children)
			clone(child.gameObject, copy.transform);
		return copy;
	}

	internal static void destroy(Object obj) {
		obj.destroyed = true;
		GameObject go = obj as GameObject;
		Component component = obj as Component;
		if(component != null) component.gameObject.components.Remove(component);
		if(go == null) return;
		foreach(Transform child in go.transform.children.ToArray())
			destroy(child.gameObject);
		if(go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
	}
}

}
