/*
 * Flags whether a collider whose object has this object's name is inside the trigger; ParkArea
 * reads the flag.
 */
using UnityEngine;

public class TriggerDetect : MonoBehaviour {

	public bool isDetect;

	void OnTriggerEnter (Collider col) {
		if (col.gameObject.name == this.gameObject.name) {
			isDetect = true;
		}
	}

	void OnTriggerExit (Collider col) {
		if (col.gameObject.name == this.gameObject.name) {
			isDetect = false;			
		}
	}
}
