using UnityEngine;

/// <summary>
/// Each test starts the example anew, as a user starting the program, with the game's run totals at
/// zero.
/// </summary>
public abstract class ExampleTest
{
	protected ExampleTest()
	{
		Program.Start();
		PickUpController.score = PickUpController.total = PickUpController.timer = 0;
		PickUpController.lvl1_score = PickUpController.lvl2_score = PickUpController.lvl3_score = 0;
	}

	/// <summary>
	/// Types the commands into the example and returns what it printed.
	/// </summary>
	protected static string Run(params string[] commands)
	{
		System.IO.StringWriter printed = new System.IO.StringWriter();
		Host.output = printed;
		foreach(string command in commands)
			Program.Command(command);
		return printed.ToString();
	}

	protected static Vector3 Position(string name) { return GameObject.Find(name).transform.position; }
}
