/*
 * Replaces the ProGrids inspector with color fields for the three grid planes, a button that
 * writes the grid object back over its prefab asset, and a button that destroys it.
 */
using UnityEngine;
using UnityEditor;

[System.Serializable]
[CustomEditor(typeof(ProGrids))]
public class ProGrids_Ed : Editor {

	public override void OnInspectorGUI()
	{
		ProGrids grid = (ProGrids)target;
		
		grid.gridLineColor_XY = EditorGUILayout.ColorField("XY Color", grid.gridLineColor_XY);
		grid.gridLineColor_XZ = EditorGUILayout.ColorField("XZ Color", grid.gridLineColor_XZ);
		grid.gridLineColor_YZ = EditorGUILayout.ColorField("YZ Color", grid.gridLineColor_YZ);
		
		if(GUILayout.Button("Save Settings"))
		{
			Object prefab = Resources.LoadAssetAtPath("Assets/evmeto/ProGrids/_grid.prefab", typeof(object));
			
			PrefabUtility.ReplacePrefab(grid.gameObject, prefab);
		}
		
		if (GUILayout.Button ("Delete Grid")) {
			DestroyImmediate(grid.gameObject);
		}
	}
}
