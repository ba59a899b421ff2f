/*
 * Stands in for the Unity engine (not Unity itself): renderers, materials, meshes, plain physics
 * and the value types, with only the members that the game's scripts call.
 */
using System;

namespace UnityEngine {

public class Renderer : Component {
	public bool enabled = true;
	Material shared;
	public Material material {
		get { if(shared == null) shared = new Material(); return shared; }
		set { shared = value; }
	}
	// Each copy of an object gets its own material.
	internal override Component copy() {
		Renderer copy = (Renderer)base.copy();
		copy.shared = material.copy();
		return copy;
	}
}
public class MeshRenderer : Renderer {}
public class SkinnedMeshRenderer : Renderer {
	public Mesh sharedMesh;
	public Transform[] bones;
}
public class MeshFilter : Component { public Mesh mesh = new Mesh(); }
public class TextMesh : Component { public string text; }
public class Camera : Component {
	public static Camera main {
		get {
			GameObject go = Host.scene.Find(o => o && o.tag == "MainCamera");
			return go ? go.GetComponent<Camera>() : null;
		}
	}
}

public class Material : Object {
	public Shader shader;
	public Color color = Color.white;
	public Texture mainTexture;
	public Vector2 mainTextureOffset;
	public Vector2 mainTextureScale = new Vector2(1, 1);
	internal Material copy() { return (Material)MemberwiseClone(); }
}
public class Shader : Object {
	/// <summary>
	/// Any name gives a new Shader in this stub, whereas Unity returns null for a shader it cannot
	/// find.
	/// </summary>
	public static Shader Find(string name) { return new Shader { name = name }; }
}
public class Texture : Object { public int width, height; }
public class Texture2D : Texture {
	public Texture2D(int width, int height) { this.width = width; this.height = height; }
}
public class Mesh : Object {
	public Vector3[] vertices = new Vector3[0];
	public Vector3[] normals = new Vector3[0];
	public int[] triangles = new int[0];
	public Vector2[] uv = new Vector2[0];
	public BoneWeight[] boneWeights = new BoneWeight[0];
	public Matrix4x4[] bindposes = new Matrix4x4[0];
}
public struct BoneWeight { public float weight0; public int boneIndex0; }
public struct Matrix4x4 { public static Matrix4x4 identity = new Matrix4x4(); }

public enum ForceMode { Force, Acceleration }

// Moves by its velocity under gravity (Host.frame); no collisions.
public class Rigidbody : Component {
	public float mass = 1;
	public Vector3 velocity, angularVelocity;
	public bool isKinematic;
	public bool useGravity = true;
	public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
	public void AddForce(Vector3 force, ForceMode mode) {
		// The velocity changes at once here, while Unity holds the force and applies it in the
		// next physics step.
		velocity += force * (Time.deltaTime / (mode == ForceMode.Force ? mass : 1));
	}
	/// <summary>
	/// The position is ignored, so no spin results; Unity also adds torque when the position lies
	/// off the centre of mass.
	/// </summary>
	public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
	public void MovePosition(Vector3 position) { transform.position = position; }
}
// A box of size around its object's position.
public class Collider : Component {
	public Vector3 size = new Vector3(1, 1, 1);
	public bool isTrigger;
	public Rigidbody attachedRigidbody { get { return rigidbody; } }
	internal bool holds(Vector3 point) {
		Vector3 d = point - transform.position;
		return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2 && Math.Abs(d.z) <= size.z / 2;
	}
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public Vector3 normalized {
		get { float l = (float)Math.Sqrt(x * x + y * y + z * z); return l > 0 ? this * (1 / l) : zero; }
	}
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	public static Vector3 operator *(float f, Vector3 a) { return a * f; }
}
public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
}
// Holds the Euler angles only.
public struct Quaternion {
	public Vector3 eulerAngles;
	public static Quaternion identity { get { return new Quaternion(); } }
	public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
}
public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color white { get { return new Color(1, 1, 1, 1); } }
	public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
}
public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public bool Contains(Vector3 point) { return x <= point.x && point.x < x + width && y <= point.y && point.y < y + height; }
}

public static class Mathf {
	public const float Deg2Rad = (float)(Math.PI / 180);
	public static float Sin(float f) { return (float)Math.Sin(f); }
	public static float Cos(float f) { return (float)Math.Cos(f); }
	public static int FloorToInt(float f) { return (int)Math.Floor(f); }
}
public static class Random {
	static System.Random random = new System.Random();
	public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	public static int Range(int min, int max) { return random.Next(min, max); }
}

}
