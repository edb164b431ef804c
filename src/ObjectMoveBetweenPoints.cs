/*
 * Walks an object around its waypoints in a loop while keeping its own height. Each frame it
 * checks how far it is from the current waypoint, measuring only across x and z. Within 30 units
 * it moves on to the next waypoint, going back to the first after the last. It then sets a child
 * Animator's State to 1 if it has one, faces the waypoint and steps toward it.
 */
using UnityEngine;

public class ObjectMoveBetweenPoints : MonoBehaviour {
	public GameObject[] waypoints;
	public float speed;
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
		// With an empty array the object only logs and stays where it is.
		if (waypoints.Length != 0) {
			Debug.Log ((transform.position - new Vector3 (waypoints [currentWayPoint].transform.position.x, transform.position.y, waypoints [currentWayPoint].transform.position.z)).magnitude);
			// The waypoint is lifted to the object's own y, so height differences never delay
			// arrival.
			if ((transform.position - new Vector3 (waypoints [currentWayPoint].transform.position.x, transform.position.y, waypoints [currentWayPoint].transform.position.z)).magnitude < 30)
			{
				currentWayPoint++;
				if (currentWayPoint == waypoints.Length) {
					currentWayPoint = 0;
				}
				gameObject.transform.LookAt (new Vector3 (waypoints [currentWayPoint].transform.position.x, transform.position.y, waypoints [currentWayPoint].transform.position.z));
			}
			if (gameObject.GetComponentInChildren<Animator>() != null) {
				gameObject.GetComponentInChildren<Animator> ().SetInteger ("State", 1);
			}
			transform.LookAt (new Vector3 (waypoints [currentWayPoint].transform.position.x, transform.position.y, waypoints [currentWayPoint].transform.position.z));
			// MoveTowards never overshoots the target. Speed is scaled by 100, so a speed of 0.5
			// moves 50 units per second.
			transform.position = Vector3.MoveTowards (transform.position, new Vector3 (waypoints [currentWayPoint].transform.position.x, transform.position.y, waypoints [currentWayPoint].transform.position.z), speed * 100 * Time.deltaTime);
		}
		else Debug.Log("WTF");
	}
}
