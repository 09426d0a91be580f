/*
 * Drives the ProGrids window, grid component and inspector in edit mode: menu commands reach the
 * MenuItem methods, click and set queue input for Host.Button and Host.Field, and each command's
 * frame runs the window's Update and draws the scene view. The assembly attribute turns off
 * parallel tests, since every test shares Host's static scene and settings.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GridTests : ExampleTest
{
	const string Open = "menu Window/evmeto/ProGrids (v1.5.1)", Remove = "menu Window/evmeto/Utility/Remove Grid";

	static ProGrids Grid() { return GameObject.Find("_grid").GetComponent<ProGrids>(); }

	[Fact]
	public void NearestSnapPosRoundsEachAxisToTheStepWithHalvesToEven()
	{
		// At the default 0.25 step, 1.13 is 4.52 steps and rounds to 5, or 1.25; 0.375 is 1.5
		// steps and rounds to the even 2, or 0.5; 0.125 and 0.875 likewise go to 0 and 1.
		ProGrids_Base grid = new ProGrids_Base();
		Assert.Equal(new Vector3(1.25f, -0.25f, 0.5f), grid.FindNearestSnapPos(new Vector3(1.13f, -0.13f, 0.375f)));
		Assert.Equal(new Vector3(0, 0.5f, 1), grid.FindNearestSnapPos(new Vector3(0.125f, 0.625f, 0.875f)));
	}

	[Fact]
	public void OpeningTheWindowMakesOneGridFromThePrefabOrUsesTheScenes()
	{
		// Opening twice keeps one window, since GetWindow returns the open one, and one grid.
		Run(Open, Open, "show");
		Assert.Single(Host.windows);
		Assert.Single(Host.scene.FindAll(g => g.name == "_grid"));
		Assert.Equal(new Vector3(-1, 0, 0), Position("_grid"));

		Program.Start();
		GameObject mine = (GameObject)Object.Instantiate(Host.assets["Assets/evmeto/ProGrids/_grid.prefab"], new Vector3(5, 0, 0), Quaternion.identity);
		mine.name = "_grid";
		// A grid already named _grid in the scene is used, and nothing is added.
		Run(Open, "show");
		Assert.Equal(new[] { mine }, Host.scene.ToArray());
	}

	[Fact]
	public void SnappingOffLeavesADragWhereItIs()
	{
		string shown = Run(Open, "cube A 0 0 0", "select A", "click Toggle Snapping On/Off", "drag A 1.13 0 0", "show");
		Assert.Contains("[ind_OffLight: Toggle Snapping On/Off]", shown);
		Assert.Equal(1.13f, Position("A").x);
		Assert.Contains("[ind_OnLight: Toggle Snapping On/Off]", Run("click Toggle Snapping On/Off", "show"));
	}

	[Fact]
	public void DragSnapsTheAnchorAndMovesTheOtherMeshesByTheSameDeltaButDecals()
	{
		Run(Open, "cube A 0 0 0", "cube B 2 0 0", "cube D 3 0 0 DecalMeshObject", "select A B D", "drag A 1.13 0 0");
		Assert.Equal(new Vector3(1.25f, 0, 0), Position("A"));
		// Only A is dragged; snapping moves it from 1.13 to 1.25 and moves B by the same 0.12,
		// from 2 to 2.12, while the decal mesh stays put.
		Assert.Equal(2.12f, Position("B").x, 0.0001f);
		Assert.Equal(new Vector3(3, 0, 0), Position("D"));
	}

	[Fact]
	public void SnapAllSelectedSendsEachToItsNearestPoint()
	{
		Run(Open, "cube A 0.3 0 0", "cube B 1.13 0.6 0", "select A B", "click Snap All Selected items to Nearest Grid Point");
		// 0.3 is 1.2 steps and goes to 0.25; 0.6 is 2.4 steps and goes to 0.5.
		Assert.Equal(new Vector3(0.25f, 0, 0), Position("A"));
		Assert.Equal(new Vector3(1.25f, 0.5f, 0), Position("B"));
	}

	[Fact]
	public void GridVisibilityShowsOrHidesTheLines()
	{
		Assert.Contains("-- scene view --\nline RGBA(0, 0, 1, 0.5)", Run(Open, "show"));
		string shown = Run("click Toggle Grid Visibility On/Off", "show");
		Assert.Contains("[ind_VisOff: Toggle Grid Visibility On/Off]", shown);
		Assert.DoesNotContain("line", shown);
	}

	[Fact]
	public void SizeAndUnitsSetTheFactoredSizeClampedAndCentreTheGrid()
	{
		Run(Open, "cube A 1.3 0 0", "select A", "set Popup ft", "set FloatField 2");
		// 2 ft is 0.6096 m; A at 1.3 is 2.13 steps, centring the grid on 2 steps, 1.2192, and the
		// drag to 1 (1.64 steps) lands there too.
		Assert.Equal(0.6096f, Grid().gridSnapSize_Factored);
		Assert.Equal(new Vector3(1.2192f, 0, 0), Grid().gridCenterPos);
		Run("drag A 1 0 0");
		Assert.Equal(1.2192f, Position("A").x);

		Run("set FloatField 200");
		// The base size is held between 0.01 and 100.
		Assert.Equal(100, Grid().gridSnapSize_Base);
		Run("set FloatField 0.001");
		Assert.Equal(0.01f, Grid().gridSnapSize_Base);
		// 0.01 in is 0.000254 m, which still snaps.
		Run("set Popup in", "drag A 1.1 0 0");
		// 1.1 m is about 4330.7 steps of 0.000254 m and snaps to 1.100074, inside the tolerance.
		Assert.Equal(1.1f, Position("A").x, 0.0003f);
	}

	[Fact]
	public void AnglesShowOrHideTheGuides()
	{
		Assert.Contains("line RGBA(1, 1, 1, 1)", Run(Open, "show"));
		string shown = Run("click Toggle Angles Visibility On/Off", "show");
		Assert.Contains("[ind_AnglesOff: Toggle Angles Visibility On/Off]", shown);
		Assert.DoesNotContain("RGBA(1, 1, 1, 1)", shown);
	}

	[Fact]
	public void InspectorRecoloursSavesToThePrefabAndDeletesTheGrid()
	{
		Assert.Contains("line RGBA(1, 1, 0, 1)", Run(Open, "select _grid", "set XY Color 1,1,0,1", "show"));
		Run("click Save Settings", Remove, "show");
		// Save Settings copies the values into the prefab, so the grid found after removal still
		// has the yellow XY colour.
		Assert.Equal(new Color(1, 1, 0, 1), Grid().gridLineColor_XY);

		GameObject grid = GameObject.Find("_grid");
		Run("select _grid", "click Delete Grid");
		Assert.False(grid);
	}

	[Fact]
	public void RemoveGridDeletesTheGridOrSaysThereIsNone()
	{
		Assert.Equal("Could not find grid object to delete!\n", Run(Remove));
		Run(Open);
		GameObject grid = GameObject.Find("_grid");
		Assert.Equal("Grid Deleted!\n", Run(Remove));
		Assert.False(grid);
	}

	[Fact]
	public void UndoAndRedoSpecialRestoreTheDragAndKeepSnappingOn()
	{
		Run(Open, "cube A 0 0 0", "select A", "drag A 1.13 0 0");
		ProGrids_GUI window = (ProGrids_GUI)Host.windows[0];
		// Undo puts A back at the origin, already on the grid; redo restores the raw 1.13, and the
		// next frame snaps it to 1.25.
		window.UndoSpecial();
		Run("show");
		Assert.Equal(new Vector3(), Position("A"));
		Assert.True(Grid().snapToGrid);
		window.RedoSpecial();
		Assert.Equal(1.13f, Position("A").x);
		Run("show");
		Assert.Equal(1.25f, Position("A").x);
	}
}
