using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The grid editor's jobs, run from the example as a user types them.
/// </summary>
public class GridTests
{
	public GridTests() { Program.Start(); }

	[Fact]
	public void NearestSnapPosRoundsEachAxisToTheStepWithHalvesToEven()
	{
		ProGrids_Base grid = new ProGrids_Base();
		Assert.Equal(new Vector3(1.25f, -0.25f, 0.5f), grid.FindNearestSnapPos(new Vector3(1.13f, -0.13f, 0.375f)));
		Assert.Equal(new Vector3(0, 0.5f, 1), grid.FindNearestSnapPos(new Vector3(0.125f, 0.625f, 0.875f)));
	}
}
