using UnityEngine;
using System.Collections;


/// <summary>
/// Score, totals and timer are static, so they carry across the scene loads in ChangeLevel to the
/// submit screen.
/// </summary>
public class PickUpController : MonoBehaviour {
     
     public static float score;
     public static float total;
     public float defaultSpeed;
     public float increaseSpeedBy;
     private CharacterMotor cm;
     private GameObject rightlightObj;
     private GameObject leftlightObj;
     public Light rightLight;
     public Light leftLight;
     private bool allPicked;
     private int counter;
     public Camera minimap;
     public Collider myCollider;
     private ArrayList pickupArray;
     public static float lvl1_score;
     public static float lvl2_score;
     public static float lvl3_score;
     private bool showLabel;
     private float posX;
     private float posY;
     public static float timer;
     private GUIStyle style= new GUIStyle();
     private GUIStyle style2= new GUIStyle();
     private GUIStyle style3= new GUIStyle();


	// Use this for initialization
	void Start () {
		
		//style config
         style.normal.textColor=Color.cyan;
         style.fontSize=20;
         style.fontStyle=FontStyle.Bold;

         style2.normal.textColor=Color.green;
         style2.fontSize=20;
         style2.fontStyle=FontStyle.Bold;       

         style3.normal.textColor=Color.white;
         style3.fontSize=20;
         
         
         //possitioning of label
         posX=Screen.width/2;
         posY=Screen.height/2;

         //setup counter
         pickupArray=new ArrayList(GameObject.FindGameObjectsWithTag("CommonPickUps"));
         // timer is overwritten with Time.time each frame, which counts from app start, so the
         // reset here has no lasting effect.
         timer=0;

		 cm=(CharacterMotor)GetComponent(typeof(CharacterMotor));
		 cm.movement.maxForwardSpeed = defaultSpeed;
		 
		 rightlightObj=GameObject.Find("RightLight");
		 leftlightObj=GameObject.Find("LeftLight");

		 // counter starts at the number of tagged pickups in the scene and must reach 0 before the
		 // exit accepts the player.
		 counter=pickupArray.Count;

		StartCoroutine(TwoMinuteTimer());

	}
	
	// Update is called once per frame
	void Update () {

		timer=Time.time;
		// Turns the lights back on if they are left off, for example when the StrobeLight
		// components are destroyed mid-flicker.
		if(!rightLight.enabled || !leftLight.enabled)
		{//Light rotation cleanup
			rightLight.enabled=true;
			leftLight.enabled=true;
		}
		
		// Once all pickups are collected, myCollider becomes a trigger every frame from then on.
		if (counter==0 && allPicked==true)
		{//trigger collider if all pick ups were collected
           TriggerSubmit(myCollider);
		}
	}

	public void TriggerSubmit(Collider other)
	{
		if(other!=null)
		{//trigger collider
		   other.isTrigger=true;
		}
	}
	/// <summary>
	/// 2 min timer to show minimap
	/// </summary>
	/// <returns>The minute timer.</returns>
	public IEnumerator TwoMinuteTimer()
	{
		minimap.enabled=false;
		
        // The minimap stays hidden for the first 120 seconds of the level.
        yield return new WaitForSeconds(120);
        minimap.enabled=true;
		
	}
	
	public void CreatePlayerPrefString(int _option,string name,string _value)
	{
		switch(_option)
		{//this method manages the possible types that one might insert in the player prefs
		 //this is not currently in use, since mysql has replaced this
		 //consider this a backup table for off-line highscores(if program is run in offline model,
		 //which is usually the case when programs get reuploaded somwhere else)
			case 1:
			PlayerPrefs.SetString(name,_value);
			break;
			
			case 2:			
				// int.Parse and float.Parse throw on text that is not a number, and nothing here
				// catches it.
				int number=int.Parse(_value);
				PlayerPrefs.SetInt(name,number);
			break;
		
			case 3:
                float decimal_number=float.Parse(_value);
				PlayerPrefs.SetFloat(name,decimal_number);

			break;
			default:
				  //this is the default setting
				 //executed when neither string int or float option 
				 
				PlayerPrefs.SetString(name,_value.ToString());
			break;
		}
	
	}
	
	void OnTriggerEnter(Collider other) {
		//PickUps management
		if(other.tag=="CommonPickUps")
		{
		       // Each pickup lowers counter by one; if pickups tagged after Start are also
		       // touched, it can go below zero and the exit then never opens.
		       counter=counter-1;
			   pickupArray.Remove(counter);
			   Object.Destroy(other.gameObject);
			   pickupArray.Remove(counter);
			   score=score+1;
		}
		
		if(other.tag=="SpeedPickUps")
		{//speed pick up executes strobe lighting
		      Object.Destroy(other.gameObject);
			  // A speed pickup is worth 5 points against 1 for a common pickup, and it does not
			  // count toward counter.
			  score=score+5;
			  StartCoroutine(ManageSpeed());
			  rightLight.enabled=true;
			  leftLight.enabled=true;
		}
		
		if(other.tag=="submit")
		{//trigger to submit
		      if(counter==0)
		      {//if all common pick ups are picked up(ie collected) point to go
		      allPicked=true;
               // The exit object is destroyed so the trigger cannot fire again while the next
               // scene is loading.
               Object.Destroy(other.gameObject);

               //fetches the current level
        	   int currLevel=Application.loadedLevel;

        	   ChangeLevel(currLevel,false);
               
              }
              else
              {//not yet allPicked=> player can't go to exit
               allPicked=false;
              }
		}
	}
	///<summary>
	///this chanegs the current level (argument is current level) submits score for current level
	///to next level and destroys all objects that aren't needed anymore
	///</summary>
	public void ChangeLevel(int currLevel, bool isLast)
	{//Level managing

	    // Scene numbers 1 to 3 are the three levels and 4 is the submit screen; each branch banks
	    // score into total and resets it before loading.
	    if(currLevel==1)
	    {
	    lvl1_score=score;
		total+=lvl1_score;
		score=0;//set to zero to cleanup Score that is submitted
		Application.LoadLevel(2);
	    }
        if(currLevel==2)
	    {
	    lvl2_score=score;
		total+=lvl2_score;
		score=0;//set to zero to cleanup Score that is submitted
		Application.LoadLevel(3);
	    }
	    //if submitting made in the 3rd level sends to next level approprietly
	    if(currLevel==3 && !isLast)
	      {//go to submission screen
              // Level 3 submits only if an earlier level scored; if both earlier scores are zero,
              // only the isLast path below leaves, and it goes to the menu.
              if(lvl1_score!=0 || lvl2_score!=0)
              {//if not wrong level is loaded from playerprefs
					lvl3_score=score;
	                total+=lvl3_score;
					score=0;//set to zero to cleanup Score that is submitted
					Application.LoadLevel(4);
              }

	      }
	      if(currLevel==3 && isLast)
	      {//go to submission screen
              if(lvl1_score!=0 || lvl2_score!=0)
              {//if not wrong level is loaded from playerprefs
					lvl3_score=score;
	                total+=lvl3_score;
					score=0;//set to zero to cleanup Score that is submitted
					Application.LoadLevel(4);
              }

	      }
	      // Runs after the branch above has zeroed score; it sends to the menu when both earlier
	      // levels scored zero.
	      if(currLevel==3 && isLast && lvl1_score==0 && lvl2_score==0)
	      {//returns you to menu
	        score=0;//set to zero to cleanup Score that is submitted
	        Application.LoadLevel(0);
	      }
	
	}
	
	public IEnumerator ManageSpeed()
	{
		// The boost lasts 6 seconds; overlapping boosts each add a StrobeLight, and the first to
		// finish resets the speed.
		cm.movement.maxForwardSpeed = defaultSpeed + increaseSpeedBy;
		// The lights flicker for as long as this StrobeLight component exists.
		rightlightObj.AddComponent("StrobeLight");//custom StrobeLight Class
		leftlightObj.AddComponent("StrobeLight");
		minimap.enabled=true;
			yield return new WaitForSeconds(6);

		cm.movement.maxForwardSpeed = defaultSpeed;
		Object.Destroy(rightlightObj.GetComponent("StrobeLight"));
		Object.Destroy(leftlightObj.GetComponent("StrobeLight"));
		minimap.enabled=false;

	}
	
	void OnGUI(){
	    int currLevel=Application.loadedLevel;
	    // The panel sits 125 pixels from the right edge of the screen.
	    float _posX=Screen.width-125;
		if(Input.GetKey(KeyCode.Tab))
		{//show debug details on level change
		    GUI.Label(new Rect(_posX,20,250,20),"Level: "+currLevel,style2);
	        if(!allPicked && counter!=0)
	        {
	         GUI.Label(new Rect(10, 10, 250, 20),"Remaning objects: "+counter,style2);
	         GUI.Label(new Rect(10, 30, 250, 20),"Make sure to pick up all objects.",style2);
	         GUI.Label(new Rect(10, 50, 250, 20),"N.B. Purple spheres are there to help you",style3);
	         GUI.Label(new Rect(10, 70, 250, 20),"They are not required to advance level",style3);
	         GUI.Label(new Rect(10, 90, 250, 20),"but they do earn you extra points.",style3);
	        }
	        // Skip Level passes isLast as true, which counts as finishing the level whether or not
	        // the pickups were collected.
	        if(GUI.Button(new Rect(_posX, 50, 80, 20),"Skip Level"))
	        {
	        	ChangeLevel(currLevel,true);
	        }
		}
		else
		{//default GUI behavior while gameplay (not debug state)
	    	GUI.Label(new Rect(10, 10, 100, 20),"Score: "+score,style);
	    	GUI.Label(new Rect(10, 30, 100, 20),"Timer: "+timer,style);
	    	GUI.Label(new Rect(10, 50, 250, 20),"Hold tab for details..",style);
	     GUI.Label(new Rect(_posX-100, 20, 200, 20),"Player: "+MainMenu.player_name,style2);
			 if(allPicked=true && counter==0)
			 {
		      	 float _posX2=posX-150;
		      	 float _posY2=posY-10;
				  GUI.Label(new Rect(_posX2,_posY2,100,20),"Well done! Proceed To Exit as fast as possible",style);
			 }
		}

	 }

	 

}
