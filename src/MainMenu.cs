/*
 * Main menu with a name field and buttons to scene 1 and scene 5; the name is kept in the static
 * player_name, which other scenes read.
 */
using UnityEngine;

public class MainMenu: MonoBehaviour{
     public float centerWidth;
     public float centerHeight;
     public static string player_name;
     public GUISkin skin;
	
	// Use this for initialization
	void Start () {
	
	   centerWidth=Screen.width/2;
       centerHeight=Screen.height/2;
       player_name=string.Empty;
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
    void  OnGUI() {
         GUI.skin=skin;
         float _posX=centerWidth-120;
         float _posY=centerHeight-80;
         float _posY2=centerHeight-20;
         float _posY3=centerHeight+60;

         player_name=GUI.TextField(new Rect(_posX, _posY,300, 50),player_name);

         //BUTTON CONFIG
         if(GUI.Button(new Rect(_posX, _posY2,300, 50),"PLAY") && !player_name.Equals(string.Empty)){
         	// Reached only on a PLAY click with a non-empty name; the button is tested first, so
         	// it is still drawn while the name is empty.
         	Application.LoadLevel(1);
         }
         if(GUI.Button(new Rect(_posX, _posY3,300, 50),"HIGH-SCORES")){
         	Application.LoadLevel(5);
         }
        

	 }
    
}
