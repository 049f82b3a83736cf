/*
 * Editor-time helper whose inspector checkboxes act as one-shot buttons, checked on every gizmo
 * draw. It can show trigger-zone cubes, wipe all PlayerPrefs, preview a line along a chosen axis,
 * or snap the object onto the surface hit by a ray along that axis.
 */
using UnityEngine;

public class MultiScript : MonoBehaviour {

	public reclinefloor reclineFloor;
	[System.Serializable]
	public class reclinefloor {
		public int Distance = 200;
		public enum Direction {X,Y,Z,rX,rY,rZ}
		public Direction direction;
		public bool DrawGizmo;
		/// <summary>
		/// The endpoint of the preview line, recomputed on each draw.
		/// </summary>
		[HideInInspector] public Vector3 fwd = new Vector3(0,0,0);
		/// <summary>
		/// Asks for a snap; it is cleared only after the ray hits something.
		/// </summary>
		public bool isStart;
		public Ray ray;


	}

	public Prefs playerPrefs;
	[System.Serializable]
	public class Prefs
	{
		public bool DeletePrefs;
	}

	public BrakeZones brakeZones; 
	[System.Serializable]
	public class BrakeZones {
		public bool Show;
		public Color GizmoColor;
	}
		
	void OnDrawGizmos () {
		if (brakeZones.Show == true) {
			// Zones are drawn only for objects tagged "Triggers"; any other tag switches Show back
			// off.
			if (gameObject.tag == "Triggers") {
				foreach (Transform child in gameObject.transform) {
					Gizmos.color = brakeZones.GizmoColor;
					// The child's localScale is used as the cube size, so a child scaled (2,1,4)
					// draws a 2x1x4 box at its position.
					Gizmos.DrawCube (child.transform.position, child.transform.localScale);
				}
			} else {
				brakeZones.Show = false;
			}
		}

		if (playerPrefs.DeletePrefs == true) {
			PlayerPrefs.DeleteAll ();
			Debug.Log ("Deleted All Prefs.");
			// Resetting the flag means prefs are wiped once per tick of the checkbox rather than
			// on every repaint.
			playerPrefs.DeletePrefs = false;
		}

		// Preview and snap exclude each other: with both flags set, neither runs.
		if (reclineFloor.DrawGizmo == true && reclineFloor.isStart == false) {
			if (reclineFloor.direction == reclinefloor.Direction.X) {
				// Only the chosen axis coordinate becomes 200, or -200 for the r variants. For
				// example, an object at (5,3,7) with X gives the endpoint (200,3,7).
				reclineFloor.fwd = new Vector3 (200, transform.position.y, transform.position.z);
			} else if (reclineFloor.direction == reclinefloor.Direction.Y) {
				reclineFloor.fwd = new Vector3 (transform.position.x, 200, transform.position.z);
			} else if (reclineFloor.direction == reclinefloor.Direction.Z) {
				reclineFloor.fwd = new Vector3 (transform.position.x, transform.position.y, 200);
			} else if (reclineFloor.direction == reclinefloor.Direction.rX) {
				reclineFloor.fwd = new Vector3 (-200, transform.position.y, transform.position.z);
			} else if (reclineFloor.direction == reclinefloor.Direction.rY) {
				reclineFloor.fwd = new Vector3 (transform.position.x, -200, transform.position.z);
			} else if (reclineFloor.direction == reclinefloor.Direction.rZ) {
				reclineFloor.fwd = new Vector3 (transform.position.x, transform.position.y, -200);
			}
			Gizmos.color = Color.green;
			Gizmos.DrawLine (transform.position, reclineFloor.fwd);
		}

		if (reclineFloor.isStart == true && reclineFloor.DrawGizmo == false) {
			if (reclineFloor.direction == reclinefloor.Direction.X) {
				reclineFloor.ray.direction = new Vector3 (1, 0, 0);
			} else if (reclineFloor.direction == reclinefloor.Direction.Y) {
				reclineFloor.ray.direction = new Vector3 (0, 1, 0);
			} else if (reclineFloor.direction == reclinefloor.Direction.Z) {
				reclineFloor.ray.direction = new Vector3 (0, 0, 1);
			} else if (reclineFloor.direction == reclinefloor.Direction.rX) {
				reclineFloor.ray.direction = new Vector3 (-1, 0, 0);
			} else if (reclineFloor.direction == reclinefloor.Direction.rY) {
				reclineFloor.ray.direction = new Vector3 (0, -1, 0);
			} else if (reclineFloor.direction == reclinefloor.Direction.rZ) {
				reclineFloor.ray.direction = new Vector3 (0, 0, -1);
			}
			reclineFloor.ray.origin = transform.position;
			RaycastHit hit;
			// If nothing lies within Distance, isStart stays set and the cast repeats on the next
			// draw.
			if (Physics.Raycast (reclineFloor.ray, out hit, reclineFloor.Distance)) {
				transform.position = hit.point;
				Vector3 r = transform.position;
				// Lifts the object 0.1 above the hit point so it rests just over the surface.
				r.y = r.y + 0.1f;
				transform.position = r;
				reclineFloor.isStart = false;
			}
		}

	}

}
