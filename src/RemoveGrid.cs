/*
 * Menu command that destroys the scene object named "_grid", logging whether it was deleted or
 * missing.
 */
using UnityEngine;
using UnityEditor;

[System.Serializable]
public class RemoveGrid : EditorWindow {

	
	 [MenuItem ("Window/evmeto/Utility/Remove Grid")]
	
	    static    public void Initialize() {
		if(GameObject.Find("_grid"))
		{
			DestroyImmediate(GameObject.Find("_grid"));
			Debug.Log("Grid Deleted!");
		}
		else
		{
			Debug.Log("Could not find grid object to delete!");
		}
	}

}
