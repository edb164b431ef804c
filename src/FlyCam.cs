/*
 * Steers the object along WaypointCam's static waypoint list each frame: it slerps its rotation
 * toward the current waypoint, moves forward at moveSpeed, and advances to the next waypoint once
 * within magnitudeMax, wrapping back to index zero.
 */
using UnityEngine;
public class FlyCam : MonoBehaviour {

	public float rotateSpeed = 1f;
	public float moveSpeed = 10f;
	public float magnitudeMax = 10f;

	private int currentWaypoint = 0;

	void Update(){
		if(WaypointCam.waypoints.Length>0) {	
			Vector3 wp = transform.InverseTransformPoint(new Vector3(WaypointCam.waypoints[currentWaypoint].position.x,WaypointCam.waypoints[currentWaypoint].position.y,WaypointCam.waypoints[currentWaypoint].position.z));
			Vector3 wp2 = new Vector3(WaypointCam.waypoints[currentWaypoint].position.x,WaypointCam.waypoints[currentWaypoint].position.y,WaypointCam.waypoints[currentWaypoint].position.z);
			Quaternion rotation = Quaternion.LookRotation(wp2-transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation,rotation, Time.deltaTime * rotateSpeed);

			Vector3 forward = transform.TransformDirection(Vector3.forward);
			transform.position = transform.position + forward * moveSpeed * Time.deltaTime;

			// wp is in the object's local space, so its magnitude is simply the distance to the
			// waypoint, whatever the object's rotation.
			if(wp.magnitude < magnitudeMax)
			{
				currentWaypoint ++;
				if(currentWaypoint >= WaypointCam.waypoints.Length)
				{
					currentWaypoint = 0;
				}
			}

		}
	}
}
