// Stand-in for Unity's engine API (UnityEngine) and UnityScript's Array: only the members the
// project calls; Host.cs plays the engine's part that runs them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public bool destroyed;

		/// <summary>
		/// A destroyed object, or a component made with new and on no GameObject, reads as null, as in
		/// Unity.
		/// </summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed && !(o is Component c && ReferenceEquals(c.gameObject, null)); }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Unlike Unity, which destroys at the end of the frame, this takes effect at once and
		/// takes a component off its GameObject; DestroyImmediate below does the same.
		/// </summary>
		public static void Destroy(Object o)
		{
			if(!o)
				return;
			o.destroyed = true;
			if(o is GameObject g)
			{
				Host.scene.Remove(g);
				foreach(Component c in g.components)
					c.destroyed = true;
			}
			if(o is Component k)
				k.gameObject.components.Remove(k);
		}

		public static void DestroyImmediate(Object o) { Destroy(o); }

		/// <summary>
		/// Clones a GameObject and its components' values into the scene.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The rotation argument is ignored, unlike Unity; the cast throws for anything but a
			// GameObject, where Unity would also clone a component along with its object.
			GameObject from = (GameObject)original, to = new GameObject(from.name + "(Clone)");
			to.tag = from.tag;
			to.transform.position = position;
			foreach(Component c in from.components)
				if(!(c is Transform))
					Host.CopyValues(c, to.AddComponent(c.GetType()));
			return to;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public List<Component> components = new List<Component>();
		public Transform transform;

		/// <summary>
		/// A new GameObject joins the scene.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public static GameObject Find(string name) { return Host.scene.Find(g => g.name == name); }
		/// <summary>
		/// A tag that matches nothing gives an empty array in this stub, unlike Unity, which throws
		/// for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.scene.FindAll(g => g.tag == tag).ToArray(); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(System.Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Host.Types().First(t => t.Name == className)); }
		public Component AddComponent(System.Type type)
		{
			Component c = (Component)System.Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public bool started;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Light light { get { return gameObject.GetComponent<Light>(); } }
		public GUIText guiText { get { return gameObject.GetComponent<GUIText>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(System.Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;

		/// <summary>
		/// Adds the angles to the stored Euler angles, unlike Unity, which turns the object in
		/// local space through a quaternion.
		/// </summary>
		public void Rotate(Vector3 eulers) { eulerAngles += eulers; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(System.Collections.IEnumerator routine) { Host.StartCoroutine(this, routine); }

		public void StartCoroutine(string methodName)
		{
			object routine = GetType().GetMethod(methodName, Host.Members).Invoke(this, null);
			StartCoroutine((System.Collections.IEnumerator)routine);
		}
	}

	public class Light : Behaviour { }
	public class Camera : Behaviour { }
	public class GUIText : Behaviour { public string text = ""; }
	public class Collider : Component { public bool isTrigger; }
	public class MeshFilter : Component { public Mesh sharedMesh; }
	public class Mesh : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class ScriptableObject : Object { }
	public class GUISkin : ScriptableObject { public GUIStyle[] customStyles; }
	public class GUIStyleState { public Color textColor; }

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
	}

	public enum FontStyle { Normal, Bold }
	public enum KeyCode { Tab, Space, W }

	public class GUIContent
	{
		public Texture image;
		public string tooltip;

		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(Texture image, string tooltip) { this.image = image; this.tooltip = tooltip; }

		public override string ToString() { return image.name + (tooltip == null ? "" : ": " + tooltip); }
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		/// <summary>
		/// Exact comparison, unlike Unity's, which counts vectors within a small distance of each
		/// other as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Vector2
	{
		public float x, y;
		public static Vector2 zero;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color white = new Color(1, 1, 1, 1), cyan = new Color(0, 1, 1, 1), green = new Color(0, 1, 0, 1);

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		/// <summary>
		/// Halfway values go to the even number, as Unity documents.
		/// </summary>
		public static float Round(float f) { return (float)System.Math.Round(f); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed size, unlike Unity, which reports the real screen or window.
		/// </summary>
		public static int width = 1024, height = 768;
	}

	public static class Time
	{
		public static float time, deltaTime = Host.FrameTime;
	}

	public static class Application
	{
		public static int loadedLevel;
		public static bool isPlaying;

		public static void LoadLevel(int index) { Host.levelToLoad = index; }
		/// <summary>
		/// Only writes a line and opens nothing, unlike Unity.
		/// </summary>
		public static void OpenURL(string url) { Host.output.WriteLine("Opening " + url); }
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Host.keysHeld.Contains(key) || GetKeyDown(key); }
		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in the host's table for this run only, while Unity keeps these between runs.
		/// </summary>
		public static void SetString(string key, string value) { Host.prefs[key] = value; }
		public static void SetInt(string key, int value) { Host.prefs[key] = value; }
		public static void SetFloat(string key, float value) { Host.prefs[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.output.WriteLine(message); }
	}

	public static class Resources
	{
		/// <summary>
		/// Reads the host's asset table; the type is not checked.
		/// </summary>
		public static Object LoadAssetAtPath(string assetPath, System.Type type)
		{
			Object asset;
			Host.assets.TryGetValue(assetPath, out asset);
			return asset;
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to) { Host.gizmos.Add("line " + color + " " + from + " " + to); }
	}

	/// <summary>
	/// Each control writes a line of what it shows; a queued click or value is taken by the first
	/// control that matches it.
	/// </summary>
	public static class GUI
	{
		public static GUISkin skin;
		public static bool changed;

		/// <summary>
		/// Position and style are ignored and no layout is done, unlike Unity.
		/// </summary>
		public static void Label(Rect position, string text) { Host.lines.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Host.lines.Add(text); }
		public static bool Button(Rect position, string text) { return Host.Button(text, text, null); }
		public static string TextField(Rect position, string text) { return Host.Field("TextField", text) ?? text; }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
	}

	public static class GUILayout
	{
		public static void Label(string text) { Host.lines.Add(text); }
		public static void Label(GUIContent content) { Host.lines.Add(content.ToString()); }
		public static bool Button(string text) { return Host.Button(text, text, null); }
		public static bool Button(GUIContent content) { return Host.Button(content.ToString(), content.image.name, content.tooltip); }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void Space(float pixels) { }
	}
}

namespace UnityScript.Lang
{
	public class Array : System.Collections.ArrayList { }
}
