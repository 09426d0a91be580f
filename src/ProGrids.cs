using UnityEngine;

/// <summary>
/// The grid component on the scene's "_grid" object: the snapping settings the grid window edits,
/// the colours its inspector edits, and the grid drawn in the scene view.
/// </summary>
[System.Serializable]
public class ProGrids : MonoBehaviour {

	public bool		snapToGrid				= true;
	public bool		showGrid				= true;
	public bool		showAngles				= true;
	
	// Size in the chosen unit, and the same size in metres as the window works it out.
	public float	gridSnapSize_Base		= 0.25f;
	public float	gridSnapSize_Factored	= 0.25f;
	public int		gridUnitsIndex			= 0;
	
	public Vector3	gridCenterPos			= new Vector3();
	public Vector3	activePoint				= new Vector3();
	
	public Color	gridLineColor_XY		= new Color(0f, 0f, 1f, 0.5f);
	public Color	gridLineColor_XZ		= new Color(0f, 1f, 0f, 0.5f);
	public Color	gridLineColor_YZ		= new Color(1f, 0f, 0f, 0.5f);
	
	// Lines drawn either side of the centre.
	const int		lineCount				= 3;

	/// <summary>
	/// Lines on the XY, XZ and YZ planes through gridCenterPos, one grid step apart; with showAngles,
	/// the two 45-degree guides through activePoint on the XZ plane.
	/// </summary>
	public void OnDrawGizmos()
	{
		if(!showGrid)
			return;
		
		float step = gridSnapSize_Factored, e = step * lineCount;
		Vector3 c = gridCenterPos;
		
		for(int i = -lineCount; i <= lineCount; i++)
		{
			float d = step * i;
			
			Gizmos.color = gridLineColor_XY;
			Gizmos.DrawLine(c + new Vector3(-e, d, 0), c + new Vector3(e, d, 0));
			Gizmos.DrawLine(c + new Vector3(d, -e, 0), c + new Vector3(d, e, 0));
			
			Gizmos.color = gridLineColor_XZ;
			Gizmos.DrawLine(c + new Vector3(-e, 0, d), c + new Vector3(e, 0, d));
			Gizmos.DrawLine(c + new Vector3(d, 0, -e), c + new Vector3(d, 0, e));
			
			Gizmos.color = gridLineColor_YZ;
			Gizmos.DrawLine(c + new Vector3(0, -e, d), c + new Vector3(0, e, d));
			Gizmos.DrawLine(c + new Vector3(0, d, -e), c + new Vector3(0, d, e));
		}
		
		if(showAngles)
		{
			Gizmos.color = Color.white;
			Gizmos.DrawLine(activePoint + new Vector3(-e, 0, -e), activePoint + new Vector3(e, 0, e));
			Gizmos.DrawLine(activePoint + new Vector3(-e, 0, e), activePoint + new Vector3(e, 0, -e));
		}
	}
}
