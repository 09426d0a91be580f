/*
 * Summary screen. Each frame it copies the player name, level scores, total score and timer from
 * static fields into GUIText objects. Pressing Space saves one row through DBInteractions, then
 * ShowMessage hides the summary, shows the saving text for four seconds and loads scene 0.
 */
using UnityEngine;
using System.Collections;

public class SubmitScore : MonoBehaviour {

	 public float centerWidth;
     public float centerHeight;
     public GUISkin skin;
     public GameObject PlayerName;
     public GameObject Score;
     public GameObject Score1;
     public GameObject Score2;
     public GameObject Score3;
     public GUIText guiText;
     public GUIText Message;
     public GameObject TotalTime;
     public DBInteractions _dbInteract;


	// Use this for initialization
	void Start () {
	    centerWidth=Screen.width/2;
        centerHeight=Screen.height/2;
	     // Starting hidden lets the first Space press pass the guard in Update; the coroutine then
	     // turns it on, which blocks repeat presses.
	     guiText.enabled=false;
	}
	
	// Update is called once per frame
	void Update () {
     
     string name=MainMenu.player_name;
     float t_score=PickUpController.total;
     // timer holds the Time.time value last written by PickUpController, which counts seconds
     // since the game started rather than since a level began.
     float tTime=PickUpController.timer;
     
	 PlayerName.guiText.text="Name: "+name;
     Score.guiText.text="Total Score: "+t_score;
	 Score1.guiText.text="Level 1 Score: "+PickUpController.lvl1_score;
	 Score2.guiText.text="Level 2 Score: "+PickUpController.lvl2_score;
	 Score3.guiText.text="Level 3 Score: "+PickUpController.lvl3_score;
	 TotalTime.guiText.text="Total Time: "+tTime;


     // Space is ignored while the saving message shows, so one visit inserts one row.
     if(Input.GetKeyDown(KeyCode.Space) && !guiText.enabled)
     {
     		 _dbInteract.Submit_Scores(name,t_score,tTime);
     		 StartCoroutine(ShowMessage("Saving Scores...",4));

     }

	}

	private IEnumerator ShowMessage(string message, float delay) {
         PlayerName.guiText.enabled=false;
         Score.guiText.enabled=false;
         Score1.guiText.enabled=false;
         Score2.guiText.enabled=false;
         Score3.guiText.enabled=false;
         TotalTime.guiText.enabled=false;
         Message.guiText.enabled=false;

         guiText.text=message;
         guiText.enabled=true;//show GUIText
         yield return new WaitForSeconds(delay);//show message for period
         guiText.enabled=false;//hide GUIText
         Application.LoadLevel(0);//load main menu
        
    }


	/// <summary>
	/// Only applies the skin; all text on this screen comes from GUIText components.
	/// </summary>
	void  OnGUI() {
         GUI.skin=skin;          
}
}
