/*
 * Rocks this object by 0.25 around x and back endlessly with iTween.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
