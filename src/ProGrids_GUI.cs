/*
 * Provides the dockable grid toolbar window, built on the base class's snapping logic. On enable
 * it binds to or creates the "_grid" object, copies its snap size locally and pushes the snap
 * state to "pb_Object" components. Each OnGUI pass draws buttons for snapping, grid visibility and
 * angles, plus a units popup and a size field. A change check then recomputes the factored size,
 * re-centres the grid on the nearest snap point and notifies components again.
 */
using UnityEngine;
using UnityEditor;

// Used for custom grid menu layout

[System.Serializable]
public class ProGrids_GUI : ProGrids_Base {
	
	// ProGrids Custom Menu Layout script 
	
	[MenuItem("Window/evmeto/ProGrids (v1.5.1)")]
	public static void Initialize()
	{
		
		// GetWindow reuses an open window or creates one; passing false makes it a dockable,
		// non-utility window titled "Grid".
		ProGrids_GUI window = (ProGrids_GUI)ProGrids_GUI.GetWindow(typeof(ProGrids_GUI),false,"Grid");
		window.Show();

	}
		
	public override void OnEnable()
	{
		InitProGrids();
		// Because OnSelectionChange is overridden below, this pushes the snap state to components
		// rather than recording activeTransformPos.
		OnSelectionChange();
	}
	
	public void OnDisable()
	{
		pb_ToggleSnapToGrid(false);
		
	}
	
	public override void InitProGrids()
	{
		if(GameObject.Find("_grid"))
		{
			proGrids = (ProGrids)GameObject.Find("_grid").GetComponent(typeof(ProGrids));
			SyncToLocalGrid();
		}
		else
		{
			GameObject grid = (GameObject)Instantiate(Resources.LoadAssetAtPath("Assets/evmeto/ProGrids/_grid.prefab", typeof(GameObject)), 
				new Vector3(-1.0f, 0.0f, 0.0f), 
				Quaternion.identity);
				
			grid.name = "_grid";
			
			proGrids = (ProGrids)grid.GetComponent(typeof(ProGrids));
			SyncToLocalGrid();
			
		}
		
		if(proGrids)
			pb_ToggleSnapToGrid(proGrids.snapToGrid);


		toggleSnapGraphic 	= (Texture2D)snapOnGraphic;
		toggleVisGraphic 	= (Texture2D)visOnGraphic;
		toggleAnglesGraphic	= (Texture2D)anglesOnGraphic;
	}
	
	public void OnGUI()
	{
		// Equal minimum and maximum sizes fix the window at 46 by 205.
		minSize = new Vector2(46.0f, 205.0f);
		maxSize = new Vector2(46.0f, 205.0f);
		
		snapSizeGraphic = Resources.LoadAssetAtPath("Assets/evmeto/Shared/GUI/icon_GridSize.tga", typeof(Texture2D));

		if(!proGrids)
			InitProGrids();
			
			
		if(proGrids)
		{
			// Store the current values so that we know when to change them
			bool snapOld		= proGrids.snapToGrid;
			bool showOld		= proGrids.showGrid;
			
			// http://docs.unity3d.com/Documentation/Manual/gui-Customization-Guide.html
			GUI.skin = (GUISkin)mySkin;

			EditorGUI.BeginChangeCheck();
			
			EditorGUILayout.BeginVertical();
			GUILayout.Space(4);
			// Global On/Off and grid units
			if(GUILayout.Button(new GUIContent(toggleSnapGraphic, "Toggle Snapping On/Off")))
			{
				proGrids.snapToGrid = !proGrids.snapToGrid;
				// Clearing the anchor makes the next Update rebind to whatever is selected when
				// snapping is turned on.
				lastActiveTransform = null;
				
				if(proGrids.snapToGrid)
					toggleSnapGraphic = (Texture2D)snapOnGraphic;
				else
					toggleSnapGraphic = (Texture2D)snapOffGraphic;

				SceneView.RepaintAll();
			}

			
			// Snap all selected objects
			if(GUILayout.Button(new GUIContent(	(Texture) snapSelectedGraphic, "Snap All Selected items to Nearest Grid Point")))
				SnapSelectedObjects();
			
			if(GUILayout.Button(new GUIContent(	toggleVisGraphic, "Toggle Grid Visibility On/Off")))
			{
				proGrids.showGrid = !proGrids.showGrid;
				
				if(proGrids.showGrid)
					toggleVisGraphic = (Texture2D)visOnGraphic;
				else
					toggleVisGraphic = (Texture2D)visOffGraphic;

				SceneView.RepaintAll();
			}
			
			GUILayout.Label(new GUIContent( (Texture) snapSizeGraphic));
			
			// For some reason the paint calls don't sync up, and you have to press a key to get the cube
			// positions right if the offset numbers are hand typed.	
			proGrids.gridUnitsIndex = EditorGUI.Popup(new Rect(2.0f, 140.0f, 42.0f, 22.0f), proGrids.gridUnitsIndex, gridUnitsOptions);
			proGrids.gridSnapSize_Base = EditorGUI.FloatField(new Rect(-3.0f, 160.0f, 50.0f, 16.0f), proGrids.gridSnapSize_Base, ((GUISkin)mySkin).customStyles[0]);
			
			// Clamps the base size to the range 0.01 to 100; a NaN entry fails the comparison and
			// becomes 100.
			if(!(proGrids.gridSnapSize_Base <= 100))
				proGrids.gridSnapSize_Base = 100;
			if(proGrids.gridSnapSize_Base < 0.01)
				proGrids.gridSnapSize_Base = 0.01f;
			
			// Show Angles
			if(GUILayout.Button(new GUIContent(	toggleAnglesGraphic, "Toggle Angles Visibility On/Off")))
			{
				proGrids.showAngles = !proGrids.showAngles;
				
				if(proGrids.showAngles)
					toggleAnglesGraphic = (Texture2D)anglesOnGraphic;
				else
					toggleAnglesGraphic = (Texture2D)anglesOffGraphic;

				SceneView.RepaintAll();
			}

			EditorGUILayout.EndVertical();
			
			// The factored size is the base size times the unit factor, rounded to five decimals;
			// for example, base 2 in feet gives 2 × 0.3048 = 0.6096, and this becomes the local
			// snap size.
			if(EditorGUI.EndChangeCheck()) 
            {
            	// Grid Polish - Used to be slider snapping here.
            	proGrids.gridSnapSize_Factored = (Mathf.Round(proGrids.gridSnapSize_Base * gridUnitsFactors[proGrids.gridUnitsIndex ] * 100000)) / 100000;
            	
                // Resize Grid
                gridSnapSize_Local = proGrids.gridSnapSize_Factored;
                
                // The grid is centred on the snap point nearest the first selected object, or on
                // the origin when nothing is selected.
                if(Selection.transforms.Length > 0)
					nearestSnapPos = FindNearestSnapPos(Selection.transforms[0].position);
				else
					nearestSnapPos = FindNearestSnapPos(new Vector3(0.0f, 0.0f, 0.0f));

                proGrids.gridCenterPos = nearestSnapPos;
                // Update Objects in Scene
                pb_ToggleSnapToGrid(proGrids.snapToGrid);
                SceneView.RepaintAll();
            }

			// A change of the snap flag also records the current active transform before pushing
			// the new state to components.
			if(snapOld != proGrids.snapToGrid)
			{
				SetupSelectionForSnap();
				pb_ToggleSnapToGrid(proGrids.snapToGrid);
			}
		}
	}
	
	public override void OnSelectionChange()
	{
		pb_ToggleSnapToGrid(proGrids.snapToGrid);
	} 
	
}
