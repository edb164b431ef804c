/*
 * Moves an object around its waypoints in a loop, turning gradually and travelling along its own
 * forward axis instead of straight at the target. Within 25 units of the current waypoint,
 * measured across x and z, it moves on to the next one and snaps its heading part of the way
 * toward it. Every frame it then eases its rotation toward the waypoint and moves forward by
 * speed*100 units per second.
 */
using UnityEngine;

public class ObjectMoveBetweenPointsWithTurns : MonoBehaviour {
	public GameObject[] waypoints;
	public float speed;
	Quaternion cur_Q;
	Quaternion next_Q;
	Quaternion n;
	public float speed_turn;
	Vector3 target;
	int currentWayPoint;
	// Use this for initialization
	void Start () {
		currentWayPoint = 0;
	}
	
	// Update is called once per frame
	void Update () {
		Moving ();
	}
	
	void Moving(){
		if (waypoints.Length != 0) {
			if (((new Vector3 (waypoints [currentWayPoint].transform.position.x, transform.position.y, waypoints [currentWayPoint].transform.position.z)) - transform.position).magnitude < 25) {
				currentWayPoint++;
				if (currentWayPoint == waypoints.Length) {
					currentWayPoint = 0;
				}
				// LookAt is used only to find the target rotation. The rotation is then reset to a
				// turn of at most speed_turn degrees from the old heading, so a speed_turn of 5 on
				// a 90-degree bend snaps only 5 degrees.
				cur_Q = gameObject.transform.rotation;
				gameObject.transform.LookAt (new Vector3 (waypoints [currentWayPoint].transform.position.x, transform.position.y, waypoints [currentWayPoint].transform.position.z));
				next_Q = gameObject.transform.rotation;
				n = Quaternion.RotateTowards (cur_Q, next_Q, speed_turn);
				gameObject.transform.rotation = n;
			}
			target = new Vector3 (waypoints [currentWayPoint].transform.position.x, transform.position.y, waypoints [currentWayPoint].transform.position.z);
			// Each frame closes speed_turn*deltaTime of the remaining angle: with speed_turn 5 at
			// 60 fps, that is about 8 percent.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(-transform.position + target), speed_turn * Time.deltaTime);
			
			// Movement follows the current facing, so while the object is still turning, its path
			// curves instead of heading straight for the waypoint.
			gameObject.transform.position += gameObject.transform.TransformDirection (0, 0, speed * 100 * Time.deltaTime);
		}
	}
}
