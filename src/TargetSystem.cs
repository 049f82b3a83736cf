/*
 * Holds a fixed local offset and faces ParkArea's Target, fetched once it is available.
 */
using UnityEngine;

public class TargetSystem : MonoBehaviour {

	Transform Target;
	public ParkArea parkArea;
	void Update () {
		transform.localPosition = new Vector3 (-0.417f, -0.045f, 0.651f);
		if (Target) {
			transform.LookAt (Target);
		} else {
			Target = parkArea.Target;
		}
	}
}
