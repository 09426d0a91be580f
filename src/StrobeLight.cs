using UnityEngine;
using System.Collections;

public class StrobeLight : MonoBehaviour {
     
     /// <summary>
     /// The light is off for 0.05 s and on for 0.05 s, so one full flicker takes 0.1 s, ten per
     /// second.
     /// </summary>
     public float time = 0.05f;

	// Use this for initialization
	void Start () {
	    StartCoroutine("Flicker");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// <para> Car Lights effect</para>
	/// </summary>
	/// <returns>toggles lights on and off</returns>
	IEnumerator Flicker()
    {
        // Runs until the component is destroyed, which ends the coroutine with it.
        while(true)
        {
            light.enabled=false;
            yield return new WaitForSeconds(time);
            light.enabled=true;
            yield return new WaitForSeconds(time);
			
       }
    }


}
