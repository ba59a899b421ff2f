/*
 * Stands in for the Unity engine (not Unity itself): objects, components, transforms and scripts,
 * with only the members that the game's scripts call. Host.cs runs them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class Object {
	internal bool destroyed;
	string object_name;
	public virtual string name { get { return object_name; } set { object_name = value; } }
	internal virtual bool alive { get { return !destroyed; } }

	public static implicit operator bool(Object obj) { return obj != null && obj.alive; }

	public static Object Instantiate(Object original) { return Host.instantiate(original); }
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		Object copy = Instantiate(original);
		Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
		t.position = position;
		t.eulerAngles = rotation.eulerAngles;
		return copy;
	}
	/// <summary>
	/// Destruction takes effect at once in this stub, unlike Unity, which finishes destroying the
	/// object after the current Update loop.
	/// </summary>
	public static void Destroy(Object obj) { Host.destroy(obj); }
	public static void Destroy(Object obj, float t) { Host.later.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
}

public class GameObject : Object {
	public string tag = "Untagged";
	public int layer;
	public Transform transform;
	internal List<Component> components = new List<Component>();

	public GameObject(string name) {
		this.name = name;
		transform = (Transform)attach(new Transform());
		Host.scene.Add(this);
	}
	internal Component attach(Component component) {
		component.gameObject = this;
		components.Add(component);
		return component;
	}
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
	/// <summary>
	/// No Awake or OnEnable is called here, unlike Unity, which calls them for a script as soon as
	/// it is added.
	/// </summary>
	public Component AddComponent(Type type) { return attach((Component)Activator.CreateInstance(type)); }
	public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
	public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
	public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }
	public T[] GetComponentsInChildren<T>() where T : Component {
		return Array.ConvertAll(GetComponentsInChildren(typeof(T)), c => (T)c);
	}
	public Component[] GetComponentsInChildren(Type type) {
		List<Component> found = new List<Component>();
		if(this) {
			found.AddRange(components.FindAll(type.IsInstanceOfType));
			foreach(Transform child in transform.children)
				found.AddRange(child.gameObject.GetComponentsInChildren(type));
		}
		return found.ToArray();
	}
	public void SendMessage(string method) { Host.send(this, method, null); }

	// "/Name" finds a root object only.
	public static GameObject Find(string name) {
		bool root = name.StartsWith("/");
		return Host.scene.Find(go => go && go.name == name.TrimStart('/') && (!root || go.transform.parent == null));
	}
	public static GameObject[] FindGameObjectsWithTag(string tag) {
		return Host.scene.FindAll(go => go && go.tag == tag).ToArray();
	}
}

public class Component : Object {
	public GameObject gameObject;
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	internal override bool alive { get { return !destroyed && gameObject.alive; } }
	public Transform transform { get { return gameObject.transform; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	public Component GetComponent(string type) { return gameObject.GetComponent(type); }
	public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
	public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
	public void SendMessage(string method) { gameObject.SendMessage(method); }
	internal virtual Component copy() { return (Component)MemberwiseClone(); }
}

// Positions only follow the parent's position: no parent rotation or scale; eulerAngles are local.
public class Transform : Component {
	public Vector3 localPosition;
	public Vector3 localEulerAngles;
	public Vector3 localScale = new Vector3(1, 1, 1);
	internal List<Transform> children = new List<Transform>();
	Transform parent_transform;

	public Vector3 position {
		get { return parent == null ? localPosition : parent.position + localPosition; }
		set { localPosition = parent == null ? value : value - parent.position; }
	}
	public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
	public Transform parent {
		get { return parent_transform; }
		set {
			Vector3 world = position;
			if(parent_transform != null) parent_transform.children.Remove(this);
			parent_transform = value;
			if(value != null) value.children.Add(this);
			position = world;
		}
	}
	/// <summary>
	/// Only direct children match, by exact name; Unity's Transform.Find also takes a path such as
	/// a/b.
	/// </summary>
	public Transform Find(string name) { return children.Find(child => child && child.name == name); }
	/// <summary>
	/// Adds the angles to the stored Euler angles, whereas Unity composes a rotation, which gives
	/// other angles once more than one axis turns.
	/// </summary>
	public void Rotate(Vector3 angles) { localEulerAngles += angles; }
}

public class MonoBehaviour : Component {
	internal bool started;
	internal override Component copy() {
		MonoBehaviour script = (MonoBehaviour)base.copy();
		script.started = false;
		return script;
	}
	public void StartCoroutine(IEnumerator routine) { Host.startCoroutine(this, routine); }
	public void StartCoroutine(string method) { StartCoroutine(method, null); }
	public void StartCoroutine(string method, object value) { StartCoroutine((IEnumerator)Host.call(this, method, value)); }
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

}
