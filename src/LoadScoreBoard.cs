/*
 * Fills a five-slot high-score array from the database once and draws it as a table with a button
 * to scene 0. Start sets the label style and screen center, then calls GetHighScores; OnGUI reads
 * only scoreList, so rows added later appear only after the scene loads again.
 */
using UnityEngine;
using MySql.Data.MySqlClient;

public class LoadScoreBoard : MonoBehaviour {

     public float centerWidth;
     public float centerHeight;
     private MySqlConnection connection = new MySqlConnection();
     public Vector2 scrollPosition = Vector2.zero;
     private MySqlCommand command;
     private MySqlDataReader dataReader;
     private Highscore[] scoreList;
     private GUIStyle style = new GUIStyle();
     public GUISkin skin;
     public DBInteractions _dbInteract;
     private string connectionStr;//connection string for the database

	 // Use this for initialization
	 void Start () {

	     style.fontStyle = FontStyle.Bold;
         style.normal.textColor = Color.white;
         style.fontSize = 22;

         // Integer division happens before the float store, so a width of 1025 gives 512; any
         // Inspector values for these fields are overwritten here.
         centerWidth=Screen.width/2;
         centerHeight=Screen.height/2;

         connectionStr = "Server=localhost;Database=Pacmanish;UserID=root;Password=YOUR_PASSWORD;Pooling=true;";
         // Five slots match LIMIT 5, which keeps _ctr at 4 or below; slots left null when fewer
         // rows exist are skipped in OnGUI.
         scoreList= new Highscore[5];
         GetHighScores();
	}
	
	// Update is called once per frame
	void Update () {
     
     }

     public void GetHighScores()
     {
         try{
          connection.ConnectionString=connectionStr;
          connection.Open();

          // Fastest time comes first and ties go to the higher score: two rows at time 30 with
          // scores 8 and 12 list the 12 first.
          string statement="SELECT * FROM highscores ORDER BY Time ASC, Score DESC LIMIT 5 OFFSET 0;";
          command = new MySqlCommand(statement,connection);
          dataReader= command.ExecuteReader();
          
          int _ctr=0;
          while(dataReader.Read()){
		         
		         Highscore hs = new Highscore();
		         // Each column is parsed from its string form; any error drops into the empty
		         // catch and leaves the later slots null.
		         hs.ID=int.Parse(dataReader["ID"].ToString());
		         hs.PlayerName=dataReader["PlayerName"].ToString();
		         hs.Score=float.Parse(dataReader["Score"].ToString());
		         hs._Time=float.Parse(dataReader["Time"].ToString());
		      
		        scoreList[_ctr]=hs;
		        _ctr++;
          }
          dataReader.Close();
         }
         catch{
         }
         finally{
          connection.Close();
         }
     }

     void  OnGUI() {
         GUI.skin=skin;
         float _posX=centerWidth-130;
         float _posY=centerHeight-65;

		 GUI.BeginGroup(new Rect(_posX, _posY,300f,160f));
                
                GUI.Label(new Rect(0, 10, 100, 20),"ID", style);
                GUI.Label(new Rect(25, 10, 100, 20),"Name", style);
                GUI.Label(new Rect(150, 10, 100, 20), "Score", style);
                GUI.Label(new Rect(240, 10, 100, 20), "Time", style);
                
                
                // The header sits at y=10 and rows start at 30, stepping 20, so five rows end at
                // 110+25=135, inside the 160-high group.
                int _rowCtr=30;
                   foreach(Highscore h in scoreList)
                   {
                	  if(h==null)
                	  {
                	  	continue;
                	  }
                	  GUI.Label(new Rect(0, _rowCtr, 100, 25),h.ID.ToString());
                	  GUI.Label(new Rect(25, _rowCtr, 100, 25),h.PlayerName);
                	  GUI.Label(new Rect(150, _rowCtr, 100, 25),h.Score.ToString());
                	  GUI.Label(new Rect(240, _rowCtr,100, 25),h._Time.ToString());
                	  _rowCtr+=20;
                   }
		 GUI.EndGroup();

         float _posY2=centerHeight+70;
         if(GUI.Button(new Rect(_posX, _posY2,300, 50),"BACK TO MENU")){
         	Application.LoadLevel(0);
         }
	  
	 }
}
