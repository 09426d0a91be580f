// Stand-in for the Unity host program itself: the scene, the frame, coroutines, input, GUI, physics
// and the editor's part, kept plain. The example (Example/) drives it with typed commands.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEditor;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 0.1f;
		public const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public class Drag { public Transform transform; public Vector3 from, to; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public float wake; }

		public static System.IO.TextWriter output = System.Console.Out;
		public static List<GameObject> scene;
		public static Dictionary<string, Object> assets;
		public static Dictionary<string, object> prefs;
		public static List<EditorWindow> windows;
		public static List<string> lines, gizmos;
		public static HashSet<KeyCode> keysHeld, keysDown;
		public static Stack<Drag> undo, redo;
		public static int levelToLoad;
		// A queued click, and a queued value for the field with that label.
		public static string click, fieldLabel, fieldValue;
		static System.Action<int> buildLevel;
		static List<Routine> routines;
		static List<System.Type> types;
		static int frames;
		static Editor inspector;
		static GameObject mover, target;

		/// <summary>
		/// Starts anew in edit mode with an empty scene; builder makes the objects of a level.
		/// </summary>
		public static void Reset(System.Action<int> builder)
		{
			buildLevel = builder;
			scene = new List<GameObject>();
			assets = new Dictionary<string, Object>();
			prefs = new Dictionary<string, object>();
			windows = new List<EditorWindow>();
			lines = new List<string>();
			gizmos = new List<string>();
			keysHeld = new HashSet<KeyCode>();
			keysDown = new HashSet<KeyCode>();
			undo = new Stack<Drag>();
			redo = new Stack<Drag>();
			routines = new List<Routine>();
			Selection.selected = new GameObject[0];
			click = fieldLabel = null;
			inspector = null;
			frames = 0;
			Time.time = 0;
			Application.isPlaying = false;
			Play(-1);
		}

		/// <summary>
		/// Enters play mode at that level; -1 leaves play mode.
		/// </summary>
		public static void Play(int level)
		{
			Application.isPlaying = level >= 0;
			levelToLoad = level;
			Load();
		}

		static void Load()
		{
			foreach(GameObject g in scene.ToArray())
				Object.Destroy(g);
			routines.Clear();
			Application.loadedLevel = levelToLoad;
			levelToLoad = -1;
			if(Application.isPlaying)
				buildLevel(Application.loadedLevel);
		}

		/// <summary>
		/// One frame: Start, a walk, Update and coroutines in play mode (window Update outside it), one
		/// GUI pass, the scene view's gizmos, then a requested level is loaded.
		/// </summary>
		public static void Frame()
		{
			// Counted in frames of FrameTime, so that the times print as tenths.
			Time.time = ++frames / 10f;
			if(Application.isPlaying)
			{
				List<Component> live = Live();
				foreach(Component c in live)
					if(!c.started)
					{
						c.started = true;
						Send(c, "Start");
					}
				if(target)
					Walk();
				target = null;
				foreach(Component c in live)
					Send(c, "Update");
				foreach(Routine r in routines.ToArray())
					if(!r.owner)
						routines.Remove(r);
					else if(Time.time >= r.wake)
						Step(r);
			}
			else
				foreach(EditorWindow w in windows.ToArray())
					Send(w, "Update");

			lines.Clear();
			if(Application.isPlaying)
			{
				lines.Add("-- game view --");
				foreach(Component c in Live())
				{
					Send(c, "OnGUI");
					if(c is GUIText t && t.enabled)
						lines.Add(t.text);
				}
			}
			foreach(EditorWindow w in windows.ToArray())
			{
				lines.Add("-- window " + w.name + " --");
				Send(w, "OnGUI");
			}
			Inspect();
			click = fieldLabel = null;

			gizmos.Clear();
			foreach(Component c in Live())
				Send(c, "OnDrawGizmos");
			keysDown.Clear();
			if(levelToLoad >= 0)
				Load();
		}

		static List<Component> Live() { return scene.SelectMany(g => g.components).ToList(); }

		/// <summary>
		/// Calls a message method found by name, as Unity does; an exception is logged.
		/// </summary>
		public static void Send(Object target, string message, params object[] args)
		{
			MethodInfo m = target.GetType().GetMethod(message, Members);
			if(!target || m == null || target is Behaviour b && !b.enabled)
				return;
			try
			{
				m.Invoke(target, args);
			}
			catch(TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}

		/// <summary>
		/// The types of the stand-in and of the assemblies built on it.
		/// </summary>
		public static List<System.Type> Types()
		{
			string stand = typeof(Host).Assembly.GetName().Name;
			return types ?? (types = System.AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => a.GetName().Name == stand || a.GetReferencedAssemblies().Any(n => n.Name == stand))
				.SelectMany(a => a.GetTypes()).ToList());
		}

		public static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			if(!r.body.MoveNext())
				routines.Remove(r);
			else
				r.wake = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : FrameTime / 2);
		}

		/// <summary>
		/// In the next frame, after Start, the mover walks into the target: a solid collider blocks
		/// it; else it arrives and, at a trigger, its scripts get OnTriggerEnter.
		/// </summary>
		public static void Touch(GameObject by, GameObject what)
		{
			mover = by;
			target = what;
		}

		static void Walk()
		{
			Collider c = target.GetComponent<Collider>();
			if(c && !c.isTrigger)
			{
				output.WriteLine(mover.name + " is blocked by " + target.name);
				return;
			}
			mover.transform.position = target.transform.position;
			if(c)
				foreach(Component k in mover.components.ToArray())
					Send(k, "OnTriggerEnter", c);
		}

		public static void Menu(string path)
		{
			foreach(System.Type t in Types())
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if(m.GetCustomAttributes<MenuItem>().Any(a => a.menuItem == path))
						m.Invoke(null, null);
		}

		public static void Select(GameObject[] objects)
		{
			Selection.selected = objects;
			foreach(EditorWindow w in windows.ToArray())
				Send(w, "OnSelectionChange");
		}

		/// <summary>
		/// Moves an object as a drag in the scene view does, and records it for Undo.
		/// </summary>
		public static void DragTo(GameObject g, Vector3 to)
		{
			undo.Push(new Drag { transform = g.transform, from = g.transform.position, to = to });
			redo.Clear();
			g.transform.position = to;
		}

		/// <summary>
		/// The selected object's custom inspectors draw after the windows.
		/// </summary>
		static void Inspect()
		{
			GameObject[] selected = Selection.gameObjects;
			if(selected.Length == 0)
				return;
			foreach(Component c in selected[0].components.ToArray())
			{
				System.Type type = Types().FirstOrDefault(t => t.GetCustomAttributes<CustomEditor>().Any(a => a.inspectedType == c.GetType()));
				if(type == null || !c)
					continue;
				if(!inspector || inspector.target != c)
				{
					inspector = (Editor)System.Activator.CreateInstance(type);
					inspector.target = c;
				}
				lines.Add("-- inspector " + selected[0].name + " --");
				inspector.OnInspectorGUI();
			}
		}

		public static void CopyValues(Component from, Component to)
		{
			foreach(FieldInfo f in from.GetType().GetFields(Members))
				if(f.DeclaringType.Assembly != typeof(Host).Assembly)
					f.SetValue(to, f.GetValue(from));
		}

		public static bool Button(string shown, string text, string tooltip)
		{
			lines.Add("[" + shown + "]");
			if(click == null || click != text && click != tooltip)
				return false;
			click = null;
			return GUI.changed = true;
		}

		/// <summary>
		/// Shows a field; returns the queued value when its label matches, else null.
		/// </summary>
		public static string Field(string label, string shown)
		{
			lines.Add(label + ": " + shown);
			if(fieldLabel != label)
				return null;
			fieldLabel = null;
			GUI.changed = true;
			return fieldValue;
		}
	}
}
