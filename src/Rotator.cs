using UnityEngine;

public class Rotator : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Rotates at 15, 30 and 45 degrees per second on x, y and z, whatever the frame rate.
		transform.Rotate(new Vector3(15, 30, 45) * Time.deltaTime);
	}
}
