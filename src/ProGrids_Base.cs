/*
 * Keeps selected scene objects on a grid from an editor window. It finds or creates the "_grid"
 * object and reads and writes the shared settings on its ProGrids component: snapToGrid,
 * gridSnapSize_Factored and activePoint. Each Update watches one anchor transform from the
 * selection. When the anchor has moved since the last stored position, DoSnap rounds it to the
 * nearest multiple of gridSnapSize_Local and moves the other mesh-bearing selected objects by the
 * same offset. SyncToLocalGrid must run before snapping so that the local size matches the grid's
 * size. pb_ToggleSnapToGrid passes the snap state and size, through reflection, to any "pb_Object"
 * component on the selection.
 */
using UnityEngine;
using UnityEditor;
using UnityScript.Lang;

[System.Serializable]
public class ProGrids_Base : EditorWindow {

	public int sideOffset = 3;
	public int ngp;
	
	/// <summary>
	/// Loaded as plain Objects from fixed project paths when the window is created; the GUI
	/// subclass casts them to Texture2D or GUISkin, so each asset must be of that type.
	/// </summary>
	public Object snapSizeGraphic 	= Resources.LoadAssetAtPath("Assets/evmeto/Shared/GUI/spcl_GridSize.tga", typeof(object));
	public Object snapOnGraphic		= Resources.LoadAssetAtPath("Assets/evmeto/Shared/GUI/ind_OnLight.tga", typeof(object));
	public Object snapOffGraphic		= Resources.LoadAssetAtPath("Assets/evmeto/Shared/GUI/ind_OffLight.tga", typeof(object));
	public Object snapSelectedGraphic	= Resources.LoadAssetAtPath("Assets/evmeto/Shared/GUI/btn_snapToGrid.tga", typeof(object));
	
	public Object visOnGraphic		= Resources.LoadAssetAtPath("Assets/evmeto/Shared/GUI/ind_VisOn.tga", typeof(object));
	public Object visOffGraphic		= Resources.LoadAssetAtPath("Assets/evmeto/Shared/GUI/ind_VisOff.tga", typeof(object));
	
	public Object anglesOnGraphic	= Resources.LoadAssetAtPath("Assets/evmeto/Shared/GUI/ind_AnglesOn.tga", typeof(object));
	public Object anglesOffGraphic	= Resources.LoadAssetAtPath("Assets/evmeto/Shared/GUI/ind_AnglesOff.tga", typeof(object));
	
	
	public Object mySkin = Resources.LoadAssetAtPath("Assets/evmeto/Shared/GUI/CustomSkin_Unity4.guiskin", typeof(object));
	
	public ProGrids proGrids;
	
	/// <summary>
	/// Parallel to gridUnitsFactors: the option at index i converts to meters by the factor at
	/// index i, so "ft" at index 2 uses 0.3048.
	/// </summary>
	public string[] gridUnitsOptions = { "m", "cm", "ft", "in" };
	public float[] gridUnitsFactors = { 1f, 0.01f, 0.3048f, 0.0254f};
	

	// Copy from ProGrids.cs values for convenience and retrieval on script reloads.
	public float	gridSnapSize_Local				= 0.25f;
	
	public Texture2D	toggleSnapGraphic;
	public Texture2D	toggleVisGraphic;
	public Texture2D	toggleAnglesGraphic;
	
	public int		itemWidth				= 0,
					itemHeight				= 18,
					toggleOffset2			= 18;
					
	public bool		showOptions				= true;
	
	// Active item snapping stats for snapping towards a point.
	public Vector3	nearestSnapPos			= new Vector3();
	/// <summary>
	/// lastActiveTransform is the anchor; only a change in its position triggers a snap.
	/// </summary>
	public Transform	activeTransform,
					lastActiveTransform 	= null;
	public Vector3	activeTransformPos 		= new Vector3();
	
	public float	storedLength			= 0;
	public Array	savedSelectionIDs 		= new Array();
	
	
	

	public Vector3[] offsetArray = null;
	
	public Vector3 rightRotation 	= new Vector3(-1, 0, 0);
	public Vector3 leftRotation 	= new Vector3(1, 0, 0);
	public Vector3 topRotation 		= new Vector3(0, -1, 0);
	public Vector3 bottomRotation 	= new Vector3(0, 1, 0);
	public Vector3 frontRotation 	= new Vector3(0, 0, -1);
	public Vector3 backRotation 	= new Vector3(0, 0, 1);

	public virtual void OnEnable()
	{
		InitProGrids();
	}
	
	public virtual void InitProGrids()
	{
		// The grid is located only by the exact name "_grid"; if none exists, it is created from
		// the prefab at (-1, 0, 0).
		GameObject grid = GameObject.Find("_grid");
		
		if(grid == null)
		{
			grid = (GameObject)GameObject.Instantiate(Resources.LoadAssetAtPath("Assets/evmeto/ProGrids/_grid.prefab", typeof(GameObject)), 
				new Vector3(-1.0f, 0.0f, 0.0f), 
				Quaternion.identity);
				
			grid.name = "_grid";
		}
		
		
		proGrids = grid.GetComponent<ProGrids>();
	}
	
	public virtual void Update()
	{
		// No work is done without a grid component, with snapping off, or in play mode.
		if(!proGrids || !proGrids.snapToGrid || Application.isPlaying)			return;
		
		if(Selection.transforms.Length > 0)
		{
			// The anchor is replaced only when the first selected transform differs and the old
			// anchor has left the selection entirely, so adding objects to a selection keeps the
			// current anchor.
			if(lastActiveTransform != Selection.transforms[0] && !ContainsTransform(Selection.transforms, lastActiveTransform ))
			{
				lastActiveTransform 	= Selection.activeTransform;
				activeTransformPos 		= lastActiveTransform.position;
			}
				
			// Comparing against the stored position means a snap happens once per move, because
			// DoSnap updates the stored position afterwards.
			if(lastActiveTransform.position != activeTransformPos)
				DoSnap();
			
			proGrids.activePoint = activeTransformPos;
		}
		else
			lastActiveTransform 		= null;
	}
	
	public virtual void OnSelectionChange()
	{
		// Records the first selected transform's position as the baseline against which movement
		// is detected.
		if(Selection.transforms != null && Selection.transforms.Length > 0)
			activeTransformPos = Selection.transforms[0].position;
	}
	
	public virtual void DoSnap()
	{
		if(Selection.transforms.Length < 1)
			return;
		
		// Example with a size of 0.25: an anchor at (1.1, 0, 0) snaps to (1.0, 0, 0), and the
		// delta (-0.1, 0, 0) is then added to the other selected objects.
		var oldPos = lastActiveTransform.position;
		
		lastActiveTransform.position = FindNearestSnapPos(oldPos);

		var deltaMove = lastActiveTransform.position - oldPos;

		for(int i = 0; i < Selection.transforms.Length; i++)
		{
			// Only transforms with a MeshFilter follow the anchor; objects without one stay put,
			// and meshes named "DecalMeshObject" are skipped.
			if(Selection.transforms[i].GetComponent<MeshFilter>() && Selection.transforms[i] != lastActiveTransform)
			{
				Mesh m = Selection.transforms[i].GetComponent<MeshFilter>().sharedMesh;

				if(m && m.name.Equals("DecalMeshObject"))
				{
					continue;
				}
				
				Selection.transforms[i].position += deltaMove;
			}
		}
		
		activeTransformPos = lastActiveTransform.position;
	}
	
	public virtual Vector3 FindNearestSnapPos(Vector3 v3)
	{
		// Each axis is rounded independently. For example, with 0.25, x = 0.37 gives 0.37 / 0.25 =
		// 1.48, which rounds to 1, so x becomes 0.25.
		return new Vector3(
			gridSnapSize_Local * Mathf.Round( (v3.x) / gridSnapSize_Local),
			gridSnapSize_Local * Mathf.Round( (v3.y) / gridSnapSize_Local),
			gridSnapSize_Local * Mathf.Round( (v3.z) / gridSnapSize_Local)
		);
	}
	
	public virtual void BuildOffsetArray()
	{
		// Offsets are built only for more than one item, relative to activeTransformPos; the first
		// storedLength entries of Selection.objects must be GameObjects for the cast to succeed.
		if(storedLength <= 1)
			return;
			
		offsetArray = new Vector3[(int)storedLength];
		
		for(int i = 0; i < storedLength; i++)
			offsetArray[i] = ((GameObject)Selection.objects[i]).transform.position - activeTransformPos;
		
	}
	
	public virtual void SetupSelectionForSnap()
	{
		// Setup for snap
		activeTransform 	= Selection.activeTransform;
	}
	
	public virtual void SnapSelectedObjects()
	{
		foreach(Transform t in Selection.transforms)
			t.position = FindNearestSnapPos(t.position);
	}
	
	public virtual void UndoSpecial()
	{
		bool snapWasOn = false;

		// Snapping is off only while Undo.PerformUndo runs and is switched back on afterwards if
		// it had been on.
		if(proGrids.snapToGrid)
		{
			proGrids.snapToGrid = false;
			snapWasOn = true;
		}
		
		Undo.PerformUndo();
		
		if(snapWasOn)
			proGrids.snapToGrid = true;
	}
	
	public virtual void RedoSpecial()
	{
		bool snapWasOn = false;
		
		if(proGrids.snapToGrid)
		{
			proGrids.snapToGrid = false;
			snapWasOn = true;
		}
		
		Undo.PerformRedo();
		
		if(snapWasOn)
			proGrids.snapToGrid = true;
	}
	
	
	public virtual bool ContainsTransform(Transform[] t_arr, Transform tr)
	{	
		foreach(Transform t in t_arr)
			if(t==tr)
				return true;

		return false;
	}
	
	public virtual void SyncToLocalGrid()
	{
		if(proGrids)
			gridSnapSize_Local = proGrids.gridSnapSize_Factored;
	}
	
	/// <summary>
	/// A different active transform or a different object count counts as a change; otherwise the
	/// instance IDs are compared position by position with savedSelectionIDs, so the same objects
	/// in a new order also count as changed.
	/// </summary>
	public virtual bool CheckSelectionForChange()
	{
		int i = 0;
		
		if(Selection.activeTransform != activeTransform || Selection.objects.Length != storedLength)
		{
			// The selection truly has changed, if not, try comparing the instance ID's.
			return true;
		}
		else
		{
			i = 0;
			foreach (int ID in Selection.instanceIDs)
			{
				if(!object.Equals(savedSelectionIDs[i], ID))
					return true;
					
				i ++;
			}
		}
		
		return false;
	
	}

	
	public virtual void pb_ToggleSnapToGrid(bool snap)
	{
		if(!proGrids)
			return;
		
		foreach(Transform t in Selection.transforms)
		{
			
			// The component is found by its name string and its OnProGridsChange method is called
			// by reflection with (snap state, factored snap size); transforms without that
			// component are left alone.
			if(t.GetComponent("pb_Object"))
			{
				System.Type customObject = t.GetComponent("pb_Object").GetType();
				
				object customComponent = t.GetComponent("pb_Object");
				
				object[] args = new object[2];
				args[0] = snap;
				args[1] = proGrids.gridSnapSize_Factored;
				
				System.Reflection.MethodInfo setSnapping = customObject.GetMethod("OnProGridsChange");

				setSnapping.Invoke(customComponent, args);
			}
		}
	}
	

}
