/*
 * Runs the submit screen and the high-score board against a database reached through
 * MySqlConnection. The constructor runs after ExampleTest's reset, opens the connection and
 * truncates Highscores, which also restarts the ID count, so row counts and IDs start from an
 * empty table.
 */
using MySql.Data.MySqlClient;
using UnityEngine;
using Xunit;

/// <summary>
/// The submit screen and the board against the real server that db/mariadb.sh starts, from
/// an empty table.
/// </summary>
public class HighscoreTests : ExampleTest
{
	readonly MySqlConnection db = new MySqlConnection("Server=localhost;Database=Pacmanish;UserID=root;Password=YOUR_PASSWORD;");

	public HighscoreTests()
	{
		db.Open();
		new MySqlCommand("TRUNCATE TABLE Highscores", db).ExecuteNonQuery();
	}

	[Fact]
	public void SubmitScreenShowsTheRunSavesOneRowOnSpaceThenReturnsToTheMenu()
	{
		Run("play", "type Ann", "click PLAY", "touch PickUp1", "touch PickUp2", "touch PickUp3", "wait 0.1", "touch Exit");
		// With level 1 scored, two skips go on to scene 4 instead of the menu.
		Run("hold Tab", "click Skip Level", "click Skip Level", "release Tab");
		string shown = Run("show");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Contains("Name: Ann\nTotal Score: 3\nLevel 1 Score: 3\nLevel 2 Score: 0\nLevel 3 Score: 0\nTotal Time: " + PickUpController.timer + "\n", shown);

		// A second press while the message shows saves no second row.
		shown = Run("key Space", "key Space", "show");
		Assert.Contains("-- game view --\nSaving Scores...\n-- objects --", shown);
		MySqlDataReader row = new MySqlCommand("SELECT PlayerName, Score, Time FROM Highscores", db).ExecuteReader();
		Assert.True(row.Read());
		Assert.Equal(new object[] { "Ann", 3f, PickUpController.timer }, new object[] { row.GetString(0), row.GetFloat(1), row.GetFloat(2) });
		Assert.False(row.Read());

		// "wait 3.7" is 37 more frames and the screen stays; two more frames return it to the
		// menu.
		Run("wait 3.7");
		Assert.Equal(4, Application.loadedLevel);
		Run("wait 0.2");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void BoardListsFiveRowsFastestFirstThenHigherScoreAndGoesBackToTheMenu()
	{
		Assert.Contains("-- game view --\nID\nName\nScore\nTime\n[BACK TO MENU]", Run("play 5", "show"));

		MySqlCommand insert = new MySqlCommand("INSERT INTO Highscores(PlayerName, Score, Time) VALUES (@name, @score, @time)", db);
		// Six rows get IDs 1 to 6; the board shows five, shortest time first, with d before c on
		// their tied 20 by higher score, and f, the slowest, left out.
		foreach(string row in "a 1 30,b 2 10,c 5 20,d 9 20,e 1 40,f 1 50".Split(','))
		{
			string[] v = row.Split(' ');
			// Clearing the parameters lets the one command be reused for each row.
			insert.Parameters.Clear();
			insert.Parameters.AddWithValue("@name", v[0]);
			insert.Parameters.AddWithValue("@score", float.Parse(v[1]));
			insert.Parameters.AddWithValue("@time", float.Parse(v[2]));
			insert.ExecuteNonQuery();
		}
		string shown = Run("play 5", "show");
		Assert.Contains("Time\n2\nb\n2\n10\n4\nd\n9\n20\n3\nc\n5\n20\n1\na\n1\n30\n5\ne\n1\n40\n[BACK TO MENU]", shown);
		Run("click BACK TO MENU");
		Assert.Equal(0, Application.loadedLevel);
	}
}
