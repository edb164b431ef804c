/*
 * Drives a human enemy each frame. While its Gun child's HumEnemyShot has fireFlag set to 1, the
 * enemy turns toward the Hero and holds animator state 2. Otherwise it walks a looping waypoint
 * route in state 1, or stands in state 2 when there are no waypoints.
 */
using UnityEngine;

public class HumEnemyMove : MonoBehaviour
{
	public GameObject[] waypoints;
	public GameObject EnemyModel;
	public float speed;
	int currentWayPoint;
	Animator this_animator;
	GameObject target;
	GameObject gun;
	/// <summary>
	/// Starting at -1 forces the first SetInteger call. After that, the animator is only set when
	/// the state changes.
	/// </summary>
	int state=-1;
	void Start () {
		this_animator = this.gameObject.GetComponentInChildren<Animator>();
		target= GameObject.Find("Hero");
		gun=this.gameObject.transform.FindChild("Gun").gameObject;
	}

	void Update () {
		Dispatcher ();
	}
	void Dispatcher()
	{
		if(gun.GetComponent<HumEnemyShot>().fireFlag==1)
		{
			Quaternion newRotation = Quaternion.LookRotation(target.transform.position - transform.position);
		    newRotation.x = 0f;
		    newRotation.z = 0f;
		    // The rotation moves a fraction of deltaTime*3 of the way each frame, for example 0.05
		    // at 60 fps, so the turn eases in.
		    transform.rotation = Quaternion.Lerp(transform.rotation,newRotation, Time.deltaTime*3);
		    if(state!=2)
			{
				this_animator.SetInteger("State",2);
				state=2;
				
			}
			return;
		}
		if(waypoints.Length!=0)
		{
			run ();	
		}
		else
		{
			if(state!=2)
			{
				this_animator.SetInteger("State",2);
				state=2;
				
			}
		}
	}
	
	
	void run(){
		// Waypoint distance ignores height, because each target is flattened to this enemy's y.
		if (waypoints.Length != 0) {
			if ((transform.position - new Vector3(waypoints [currentWayPoint].transform.position.x,
					transform.position.y,
					waypoints [currentWayPoint].transform.position.z)).magnitude < 30) {
					
				// A waypoint counts as reached within 30 units. The index then wraps back to 0
				// after the last waypoint.
				currentWayPoint++;
				if (currentWayPoint == waypoints.Length) {
					currentWayPoint = 0;
				}
				gameObject.transform.LookAt (new Vector3 (waypoints [currentWayPoint].transform.position.x,
						transform.position.y,
						waypoints [currentWayPoint].transform.position.z));
			}
			if (this_animator != null) {
				if (state != 1) {
					this_animator.SetInteger ("State", 1);
					state = 1;

				}
			}
			transform.LookAt (new Vector3 (waypoints [currentWayPoint].transform.position.x,
					transform.position.y, waypoints [currentWayPoint].transform.position.z));
			transform.position = Vector3.MoveTowards (transform.position, new Vector3 (waypoints [currentWayPoint].transform.position.x,
					transform.position.y, waypoints [currentWayPoint].transform.position.z), speed * 100 * Time.deltaTime);

		} else {
			if (state != 2) {
				this_animator.SetInteger ("State", 2);
				state = 2;

			}
		}
	}
	
}
