/*
 * Plays the game scenes through Program.Command as a user would, then checks the loaded level, the
 * PickUpController run totals, positions and the printed screen. ExampleTest's constructor
 * restarts the host and zeroes the totals before each test, and Run returns only what its own
 * commands printed.
 */
using UnityEngine;
using Xunit;

public class GameTests : ExampleTest
{
	/// <summary>
	/// "wait 0.1" runs exactly one frame: round(0.1 / 0.1) is 1, so the loop runs none and
	/// Command's closing frame runs the one.
	/// </summary>
	static readonly string[] TakeAllAndExit = { "touch PickUp1", "touch PickUp2", "touch PickUp3", "wait 0.1", "touch Exit" };

	[Fact]
	public void MenuPlaysOnlyWithANameAndOpensTheHighScores()
	{
		// Plain "play" loads scene 0, the menu, and PLAY with no name typed stays there.
		Run("play", "click PLAY");
		Assert.Equal(0, Application.loadedLevel);
		Run("type Ann", "click PLAY");
		Assert.Equal(1, Application.loadedLevel);
		Run("play", "click HIGH-SCORES");
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void ExitOpensOnceEveryPickupIsTakenAndBanksTheLevelScore()
	{
		// While a pickup remains the exit's collider is solid, so Host.Walk prints the block and
		// leaves the player where it is; each taken pickup leaves the scene and scores 1.
		string shown = Run("play 1", "touch PickUp1", "touch PickUp2", "touch Exit", "show");
		Assert.Contains("Player is blocked by Exit", shown);
		Assert.DoesNotContain("Well done", shown);
		Assert.False(GameObject.Find("PickUp1"));
		Assert.Equal(2, PickUpController.score);

		Assert.Contains("Well done! Proceed To Exit as fast as possible", Run("touch PickUp3", "show"));
		Run("touch Exit");
		Assert.Equal(2, Application.loadedLevel);
		// Leaving level 1 banks its 3 into lvl1_score and total and zeroes score for the next
		// level.
		Assert.Equal(3, PickUpController.lvl1_score);
		Assert.Equal(3, PickUpController.total);
		Assert.Equal(0, PickUpController.score);

		Run(TakeAllAndExit);
		Run(TakeAllAndExit);
		// Levels 2 and 3 add 3 each, so total reaches 9, and leaving level 3 opens scene 4, the
		// submit screen.
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(9, PickUpController.total);
	}

	[Fact]
	public void LevelThreeExitStaysWhenNoEarlierLevelScored()
	{
		Run("play 3");
		Run(TakeAllAndExit);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void SpeedPickupBoostsStrobesAndShowsTheMinimapForSixSeconds()
	{
		Run("play 1", "touch SpeedPickUp");
		Assert.Equal(5, PickUpController.score);
		string shown = Run("show", "show", "show");
		// Speed 10 is defaultSpeed 6 plus increaseSpeedBy 4 from Program.Level; over three frames
		// the right light is seen both on and off.
		Assert.Contains("CharacterMotor speed 10", shown);
		Assert.Contains("RightLight (1, 1, 0) (0, 0, 0) Light StrobeLight", shown);
		Assert.Contains("RightLight (1, 1, 0) (0, 0, 0) Light off StrobeLight", shown);
		Assert.Contains("LeftLight (-1, 1, 0) (0, 0, 0) Light off StrobeLight", shown);
		Assert.Contains("Minimap (0, 30, 0) (0, 0, 0) Camera\n", shown);

		// "wait 6" runs 60 frames; afterwards each light line ends at Light, so StrobeLight is
		// gone, and the speed is back to 6.
		shown = Run("wait 6", "show");
		Assert.Contains("CharacterMotor speed 6", shown);
		Assert.Contains("RightLight (1, 1, 0) (0, 0, 0) Light\n", shown);
		Assert.Contains("LeftLight (-1, 1, 0) (0, 0, 0) Light\n", shown);
		Assert.Contains("Camera off", shown);
	}

	[Fact]
	public void HudShowsScoreTimerAndPlayerTabShowsDetailsAndSkippingAllUnscoredGoesToTheMenu()
	{
		string shown = Run("play", "type Ann", "click PLAY", "show");
		// Timer 0.4 matches the four frames run since the reset (play, type, click, show) at 0.1 s
		// each.
		Assert.Contains("Score: 0\nTimer: 0.4\nHold tab for details..\nPlayer: Ann", shown);
		shown = Run("hold Tab", "show");
		Assert.Contains("Level: 1\nRemaning objects: 3", shown);
		Run("click Skip Level");
		Assert.Equal(2, Application.loadedLevel);
		// With nothing scored, skipping past level 3 returns to the menu rather than to scene 4.
		Run("click Skip Level", "click Skip Level");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void MinimapShowsAfterTwoMinutes()
	{
		// After play and "wait 119" Time.time is 119.1, and after "wait 2" it is 121.1, so the
		// two-minute mark falls between the two asserts.
		Run("play 1", "wait 119");
		Assert.False(GameObject.Find("Minimap").GetComponent<Camera>().enabled);
		Run("wait 2");
		Assert.True(GameObject.Find("Minimap").GetComponent<Camera>().enabled);
	}

	[Fact]
	public void PickupsSpin()
	{
		Run("play 1");
		Vector3 before = GameObject.Find("PickUp1").transform.eulerAngles;
		Run("wait 2");
		Vector3 turned = GameObject.Find("PickUp1").transform.eulerAngles - before;
		Assert.Equal(new Vector3(30, 60, 90).ToString(), turned.ToString());
	}

	[Fact]
	public void TweenSamplesSwingThereAndBackAfterTheirDelaysAndTheLinkOpens()
	{
		// Time.time is 0.2 after play and show; the waits then bring it to 1.2, 1.5, 2.2 and 2.5
		// for the four checks.
		string shown = Run("play 6", "show");
		Assert.Contains("iTween can spin, shake, punch", shown);
		Assert.Equal(-2, Position("MoveCube").x);
		Run("wait 1");
		Assert.Equal(0, Position("MoveCube").x, 0.01f);
		Run("wait 0.3");
		Assert.Equal(90, GameObject.Find("RotateCube").transform.eulerAngles.x, 0.01f);
		Run("wait 0.7");
		Assert.Equal(-2, Position("MoveCube").x, 0.01f);
		Run("wait 0.3");
		Assert.Equal(0, GameObject.Find("RotateCube").transform.eulerAngles.x, 0.01f);
		Assert.Equal("Opening http://itween.pixelplacement.com\n", Run("click http://itween.pixelplacement.com"));
	}

	[Fact]
	public void PlayerPrefStringStoresEachTypeAndThrowsOnANonNumber()
	{
		// No frame runs here, so the component gets no Start or Update; types 1, 2 and 3 store a
		// string, int and float, and 7 stores the text as given.
		PickUpController controller = new GameObject("Player").AddComponent<PickUpController>();
		controller.CreatePlayerPrefString(1, "a", "x");
		controller.CreatePlayerPrefString(2, "b", "5");
		controller.CreatePlayerPrefString(3, "c", "2.5");
		controller.CreatePlayerPrefString(7, "d", "y");
		Assert.Equal(new object[] { "x", 5, 2.5f, "y" }, new[] { Host.prefs["a"], Host.prefs["b"], Host.prefs["c"], Host.prefs["d"] });
		Assert.Throws<System.FormatException>(() => controller.CreatePlayerPrefString(2, "e", "five"));
		Assert.Throws<System.FormatException>(() => controller.CreatePlayerPrefString(3, "f", "x"));
	}
}
