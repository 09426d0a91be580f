using UnityEngine;
using MySql.Data.MySqlClient;

public class DBInteractions : MonoBehaviour {

	private MySqlConnection connection = new MySqlConnection();
	private MySqlCommand command;
	private Highscore[] HighestPlayersList;
	private static string connectionStr;
	
	// Use this for initialization
	void Start () {
		connectionStr = "Server=localhost;Database=Pacmanish;UserID=root;Password=YOUR_PASSWORD;Pooling=true;";
	}

     /// <summary>
     /// Opens the shared connection, inserts one row and closes the connection; any failure is
     /// swallowed, so nothing tells the caller whether the row was saved.
     /// </summary>
     public void Submit_Scores(string _playerName, float _score, float _time)
     {
     	 try{
     	 	 // The connection string is set in Start, so calling this before Start has run leaves
     	 	 // it unset and the catch absorbs the failure.
     	 	 connection.ConnectionString=connectionStr;
     		 connection.Open();
     		 // Values go in as ?-named parameters, so a player name with quotes cannot alter the
     		 // statement.
     		 string statement="INSERT into Highscores(PlayerName,Score,Time) VALUES (?playerName,?score,?time)";
     	     command = new MySqlCommand(statement,connection);
     	     command.Parameters.AddWithValue("?playerName",_playerName);
     	     command.Parameters.AddWithValue("?score",_score);
     	     command.Parameters.AddWithValue("?time",_time);

     	     command.ExecuteNonQuery();
     	 }
     	 catch{
     	 }
     	 finally{
     	 	 connection.Close();
     	 }
     	
     }

}
