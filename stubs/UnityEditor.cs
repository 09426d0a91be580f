// Stand-in for Unity's editor API (UnityEditor): only the members the project calls; Host.cs plays
// the editor's part that runs them.
using UnityEngine;

namespace UnityEditor
{
	public class EditorWindow : ScriptableObject
	{
		public Vector2 minSize, maxSize;

		/// <summary>
		/// Returns the open window of that type, or opens one and sends it OnEnable.
		/// </summary>
		public static EditorWindow GetWindow(System.Type t, bool utility, string title)
		{
			EditorWindow window = Host.windows.Find(w => w.GetType() == t);
			if(window)
				return window;
			window = (EditorWindow)System.Activator.CreateInstance(t);
			window.name = title;
			Host.windows.Add(window);
			Host.Send(window, "OnEnable");
			return window;
		}

		public void Show() { }
	}

	public class Editor : ScriptableObject
	{
		public Object target;

		public virtual void OnInspectorGUI() { }
	}

	public class CustomEditor : System.Attribute
	{
		public System.Type inspectedType;

		public CustomEditor(System.Type inspectedType) { this.inspectedType = inspectedType; }
	}

	public class MenuItem : System.Attribute
	{
		public string menuItem;

		public MenuItem(string itemName) { menuItem = itemName; }
	}

	/// <summary>
	/// The host sets the selected objects; destroyed ones drop out.
	/// </summary>
	public static class Selection
	{
		public static GameObject[] selected = new GameObject[0];

		public static GameObject[] gameObjects { get { return System.Array.FindAll(selected, g => g); } }
		public static Object[] objects { get { return gameObjects; } }
		public static Transform[] transforms { get { return System.Array.ConvertAll(gameObjects, g => g.transform); } }
		public static Transform activeTransform { get { Transform[] t = transforms; return t.Length > 0 ? t[0] : null; } }
		public static int[] instanceIDs { get { return System.Array.ConvertAll(gameObjects, g => g.GetHashCode()); } }
	}

	/// <summary>
	/// Undoes and redoes the drags the host records.
	/// </summary>
	public static class Undo
	{
		public static void PerformUndo() { Move(Host.undo, Host.redo, true); }
		public static void PerformRedo() { Move(Host.redo, Host.undo, false); }

		static void Move(System.Collections.Generic.Stack<Host.Drag> from, System.Collections.Generic.Stack<Host.Drag> to, bool back)
		{
			if(from.Count == 0)
				return;
			Host.Drag drag = from.Pop();
			drag.transform.position = back ? drag.from : drag.to;
			to.Push(drag);
		}
	}

	public static class SceneView
	{
		// The host draws the scene view every frame.
		public static void RepaintAll() { }
	}

	public static class EditorGUI
	{
		static System.Collections.Generic.Stack<bool> changes = new System.Collections.Generic.Stack<bool>();

		public static void BeginChangeCheck() { changes.Push(GUI.changed); GUI.changed = false; }

		public static bool EndChangeCheck()
		{
			bool changed = GUI.changed;
			GUI.changed = changes.Pop() || changed;
			return changed;
		}

		public static int Popup(Rect position, int selectedIndex, string[] displayedOptions)
		{
			string value = Host.Field("Popup", displayedOptions[selectedIndex]);
			return value == null ? selectedIndex : System.Array.IndexOf(displayedOptions, value);
		}

		public static float FloatField(Rect position, float value, GUIStyle style)
		{
			string typed = Host.Field("FloatField", value.ToString());
			return typed == null ? value : float.Parse(typed);
		}
	}

	public static class EditorGUILayout
	{
		public static void BeginVertical() { }
		public static void EndVertical() { }

		/// <summary>
		/// A set value is written "r,g,b,a".
		/// </summary>
		public static Color ColorField(string label, Color value)
		{
			string typed = Host.Field(label, value.ToString());
			if(typed == null)
				return value;
			float[] c = System.Array.ConvertAll(typed.Split(','), float.Parse);
			return new Color(c[0], c[1], c[2], c[3]);
		}
	}

	public static class PrefabUtility
	{
		/// <summary>
		/// Copies the object's component values into the prefab's, so later instances get them.
		/// </summary>
		public static GameObject ReplacePrefab(GameObject go, Object targetPrefab)
		{
			GameObject prefab = (GameObject)targetPrefab;
			foreach(Component c in go.components)
				if(!(c is Transform))
					Host.CopyValues(c, prefab.GetComponent(c.GetType()));
			return prefab;
		}
	}
}
