// The start: plays Unity's part for the project over the engine stand-in. It builds each scene's
// objects in code, fills the asset table, takes typed commands (one a line) from standard input and
// prints what the screen shows.
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while((line = System.Console.ReadLine()) != null)
			Command(line);
	}

	/// <summary>
	/// A fresh host in edit mode, with the art, the skin and the "_grid" prefab the code loads.
	/// </summary>
	public static void Start()
	{
		Host.Reset(Build);
		foreach(string art in "spcl_GridSize ind_OnLight ind_OffLight btn_snapToGrid ind_VisOn ind_VisOff ind_AnglesOn ind_AnglesOff icon_GridSize".Split(' '))
			Host.assets["Assets/evmeto/Shared/GUI/" + art + ".tga"] = new Texture2D { name = art };
		Host.assets["Assets/evmeto/Shared/GUI/CustomSkin_Unity4.guiskin"] = new GUISkin { customStyles = new GUIStyle[] { new GUIStyle() } };
		GameObject grid = new GameObject("_grid");
		grid.AddComponent<ProGrids>();
		Host.scene.Remove(grid);
		Host.assets["Assets/evmeto/ProGrids/_grid.prefab"] = grid;
	}

	/// <summary>
	/// Runs one command; each but "wait" and "show" then runs a frame, so that it takes effect.
	/// </summary>
	public static void Command(string line)
	{
		string[] a = line.Trim().Split(' ');
		string rest = line.Trim().Substring(a[0].Length).Trim();
		switch(a[0])
		{
			case "play": Host.Play(a.Length > 1 ? int.Parse(a[1]) : 0); break;
			case "menu": Host.Menu(rest); break;
			case "cube": Make(a[1], V(a, 2)).AddComponent<MeshFilter>().sharedMesh = new Mesh { name = a.Length > 5 ? a[5] : "Cube" }; break;
			case "select": Host.Select(System.Array.ConvertAll(rest.Split(' '), GameObject.Find)); break;
			case "drag": Host.DragTo(GameObject.Find(a[1]), V(a, 2)); break;
			case "click": Host.click = rest; break;
			case "type": Host.fieldLabel = "TextField"; Host.fieldValue = rest; break;
			case "set":
				Host.fieldLabel = rest.Substring(0, rest.LastIndexOf(' '));
				Host.fieldValue = rest.Substring(rest.LastIndexOf(' ') + 1);
				break;
			case "key": Host.keysDown.Add(Key(rest)); break;
			case "hold": Host.keysHeld.Add(Key(rest)); Host.keysDown.Add(Key(rest)); break;
			case "release": Host.keysHeld.Remove(Key(rest)); break;
			case "touch": Host.Touch(GameObject.Find("Player"), GameObject.Find(rest)); break;
			case "wait":
				for(int n = (int)System.Math.Round(float.Parse(rest) / Host.FrameTime); n > 1; n--)
					Host.Frame();
				break;
			case "show": Host.Frame(); Show(); return;
			case "": return;
			default: Host.output.WriteLine("unknown command: " + line); return;
		}
		Host.Frame();
	}

	/// <summary>
	/// The game view, the open windows and the inspector, the scene view's lines, then each object
	/// with its position, rotation and components (" off" for a disabled one).
	/// </summary>
	static void Show()
	{
		foreach(string l in Host.lines)
			Host.output.WriteLine(l);
		if(Host.gizmos.Count > 0)
			Host.output.WriteLine("-- scene view --\n" + string.Join("\n", Host.gizmos));
		Host.output.WriteLine("-- objects --");
		foreach(GameObject g in Host.scene)
		{
			string s = g.name + " " + g.transform.position + " " + g.transform.eulerAngles;
			foreach(Component c in g.components)
				if(!(c is Transform))
					s += " " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " off" : "")
						+ (c is CharacterMotor m ? " speed " + m.movement.maxForwardSpeed : "")
						+ (c is Collider k ? (k.isTrigger ? " trigger" : " solid") : "");
			Host.output.WriteLine(s);
		}
	}

	/// <summary>
	/// Scene 0 the menu, 1 to 3 a level, 4 the submit screen, 5 the high scores, 6 the iTween sample.
	/// </summary>
	static void Build(int level)
	{
		if(level == 0)
			new GameObject("Menu").AddComponent<MainMenu>();
		else if(level <= 3)
			Level();
		else if(level == 4)
			SubmitScreen();
		else if(level == 5)
			new GameObject("ScoreBoard").AddComponent<LoadScoreBoard>();
		else
		{
			Make("MoveCube", new Vector3(-2, 0, 0)).AddComponent<MoveSample>();
			Make("RotateCube", new Vector3(2, 0, 0)).AddComponent<RotateSample>();
			new GameObject("Info").AddComponent<SampleInfo>();
		}
	}

	/// <summary>
	/// Three common pickups and a speed pickup, spinning triggers; the solid exit; the player with
	/// its motor, and its script wired to the lights, the minimap and the exit's collider.
	/// </summary>
	static void Level()
	{
		for(int i = 1; i <= 3; i++)
			PickUp("PickUp" + i, "CommonPickUps", new Vector3(i * 3, 0, 5));
		PickUp("SpeedPickUp", "SpeedPickUps", new Vector3(-3, 0, 5));
		GameObject exit = Make("Exit", new Vector3(0, 0, 20));
		exit.tag = "submit";
		GameObject player = Make("Player", new Vector3());
		player.AddComponent<CharacterMotor>();
		PickUpController controller = player.AddComponent<PickUpController>();
		controller.defaultSpeed = 6;
		controller.increaseSpeedBy = 4;
		controller.rightLight = Make("RightLight", new Vector3(1, 1, 0)).AddComponent<Light>();
		controller.leftLight = Make("LeftLight", new Vector3(-1, 1, 0)).AddComponent<Light>();
		controller.minimap = Make("Minimap", new Vector3(0, 30, 0)).AddComponent<Camera>();
		controller.myCollider = exit.AddComponent<Collider>();
	}

	static void PickUp(string name, string tag, Vector3 position)
	{
		GameObject pickUp = Make(name, position);
		pickUp.tag = tag;
		pickUp.AddComponent<Collider>().isTrigger = true;
		pickUp.AddComponent<Rotator>();
	}

	static void SubmitScreen()
	{
		GameObject screen = new GameObject("SubmitScreen");
		SubmitScore submit = screen.AddComponent<SubmitScore>();
		submit.guiText = screen.AddComponent<GUIText>();
		submit.PlayerName = Text("PlayerName", "");
		submit.Score = Text("Score", "");
		submit.Score1 = Text("Score1", "");
		submit.Score2 = Text("Score2", "");
		submit.Score3 = Text("Score3", "");
		submit.TotalTime = Text("TotalTime", "");
		submit.Message = Text("Message", "Press Space to save your score").guiText;
		submit._dbInteract = screen.AddComponent<DBInteractions>();
	}

	static GameObject Text(string name, string text)
	{
		GameObject g = new GameObject(name);
		g.AddComponent<GUIText>().text = text;
		return g;
	}

	static GameObject Make(string name, Vector3 position)
	{
		GameObject g = new GameObject(name);
		g.transform.position = position;
		return g;
	}

	static Vector3 V(string[] a, int i) { return new Vector3(float.Parse(a[i]), float.Parse(a[i + 1]), float.Parse(a[i + 2])); }

	static KeyCode Key(string name) { return (KeyCode)System.Enum.Parse(typeof(KeyCode), name); }
}
