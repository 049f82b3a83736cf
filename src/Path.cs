/*
 * Editor gizmo tool that keeps an ordered waypoint list built from child transforms. Checkboxes
 * reverse or rename the list once, and drawing appends any children not yet listed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Path : MonoBehaviour {

	public bool DrawAndRefreshList;
	public bool CorrectWayNames;
 	public bool reverse;
	public List<Transform> Waypoints = new List<Transform> ();
	Vector3 lastPos; 															//last waypoints for drawing lines ..

	void Update () {
	}

	void OnDrawGizmos ()
	{
		if (reverse) {
			Waypoints.Reverse ();
			reverse = false;
		}
		if (CorrectWayNames) {
			for (int i = 0; i < Waypoints.Count; i++) {
				Waypoints [i].name = "Way-" + i;
			}
			CorrectWayNames = false;
		}
		if (DrawAndRefreshList) {

			foreach (Transform child in transform) {
				Gizmos.color = Color.red;
				Gizmos.DrawSphere (child.position, 0.5f);
				Gizmos.color = Color.yellow;
				// lastPos persists between draws, so the first child's line starts from the
				// previous draw's last child, or from the origin on the first draw.
				Gizmos.DrawLine (child.position, lastPos);
				lastPos = child.position;
				int index = SearchInArray (child, Waypoints);
				if (index != 1) {
					Waypoints.Add (child);
				}
			}
		}
	}

	/// <summary>
	/// Returns 1 when the item is found and -1 otherwise, not its position.
	/// </summary>
	int SearchInArray (Transform item, List<Transform> array) {
		for (int i = 0; i < array.Count; i++) {
			if (item == array[i]) {
				return 1;
			}
		}
		return -1;
	}

}
