/*
 * Collects the Transforms under this object into the static waypoints array that FlyCam follows,
 * and draws each one as gizmo spheres in the editor.
 */
using UnityEngine;

public class WaypointCam : MonoBehaviour {
	public static Transform[] waypoints;
	public Color WaypointsColor = new Color(1.0f,0.0f,0.0f,1.0f);
	public bool draw = true;
	void Awake (){	
		// The result includes this object's own Transform, so it counts as a waypoint too.
		waypoints = this.gameObject.GetComponentsInChildren<Transform>();
	}

	void OnDrawGizmos ()
	{
		if(draw)
		{
			{
				waypoints = this.gameObject.GetComponentsInChildren<Transform>();
				foreach (Transform ways in waypoints) {
					Gizmos.color = WaypointsColor;
					Gizmos.DrawSphere(ways.position,1);
					Gizmos.color = WaypointsColor;
					Gizmos.DrawWireSphere(ways.position,6);
				}
			}
		}
	}

}
