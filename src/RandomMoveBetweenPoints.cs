/*
 * Moves an enemy between waypoints, which are the child positions of the scene object named
 * SpawnPoints, and instead turns toward the Hero object while its Gun child's HumEnemyShot reports
 * fireFlag 1. NextWayPoint picks random waypoints and keeps the first one whose raycast hits a
 * WayPoint-tagged collider. run walks toward it on the horizontal plane and picks a new one within
 * 10 units. Update can mark the current waypoint with a short-lived sphere before calling
 * Dispatcher.
 */
using UnityEngine;

public class RandomMoveBetweenPoints : MonoBehaviour {

    public GameObject movement_points;
    Vector3[] all_movement_points, all_movement_points_for_now;
    public Vector3 back_point;
    Vector3 next_point;
    Ray r;
    RaycastHit rh;
    GameObject gun;
    GameObject target;
    public float speed=2;
    public GameObject test_sphere;
    // Use this for initialization
	void Start () {
        
        target = GameObject.Find("Hero");
        gun = gameObject.transform.FindChild("Gun").gameObject;
        // This replaces any value assigned in the inspector.
        movement_points = GameObject.Find("SpawnPoints");
        if (movement_points != null)
        {
            all_movement_points = new Vector3[movement_points.transform.childCount];
            for (int i = 0; i < all_movement_points.Length; i++)
            {
                all_movement_points[i] = movement_points.transform.GetChild(i).transform.position;
            }
            NextWayPoint();
        }
	}
	
	// Update is called once per frame
	void Update () {

        if (test_sphere!=null)
            {
                GameObject test_sphere_ = Instantiate(test_sphere,
                next_point, new Quaternion()) as GameObject;
                Destroy(test_sphere_, 1*Time.deltaTime);
            }

        Dispatcher();
    }
    void Dispatcher() {

        if (gun.GetComponent<HumEnemyShot>().fireFlag == 1)
        {
            Quaternion targetRotation = Quaternion.LookRotation(target.transform.position - transform.position);
            // Zeroing X and Z keeps the turn about the vertical axis; the blend rate is
            // 3*deltaTime.
            targetRotation.x = 0;
            targetRotation.z = 0;

            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 3.0f);
        }
        else if (gun.GetComponent<HumEnemyShot>().fireFlag != 1) {
            run();
        }

        
    }
    void run()
    {
        // Uses next_point at this object's own height, so only horizontal distance counts: a point
        // 12 up and 5 across counts as 5 away.
        if ((transform.position - new Vector3(next_point.x, transform.position.y, next_point.z)).magnitude < 10)
        {
            NextWayPoint();
            gameObject.transform.LookAt(new Vector3(next_point.x, transform.position.y, next_point.z));
        }
        transform.LookAt(new Vector3(next_point.x, transform.position.y, next_point.z));
        // The step is speed*100*deltaTime units, for example 2*100*0.02 = 4.
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(next_point.x, transform.position.y, next_point.z), speed * 100 * Time.deltaTime);
    }
    /// <summary>
    /// Tries random candidates without repeats, up to one per waypoint; each failed candidate is
    /// dropped by copying the others into a shorter array. If none is accepted, next_point keeps
    /// its old value.
    /// </summary>
    void NextWayPoint()
    {
        // The removals build new arrays, so all_movement_points itself is left intact.
        all_movement_points_for_now = all_movement_points;
        if (all_movement_points != null)
        {
            for (int i = 0; i < all_movement_points.Length; i++)
            {
                int test_num = UnityEngine.Random.Range(0, all_movement_points_for_now.Length);
                r.origin = transform.position;
                r.direction = all_movement_points_for_now[test_num] - transform.position;
                Debug.DrawRay(r.origin, r.direction * 1000, Color.green, 10);
                Physics.Raycast(r, out rh, 100000);
                if ((rh.collider != null) && rh.collider.tag == "WayPoint")
                {
                    next_point = all_movement_points_for_now[test_num];
                    return;
                }

                Vector3[] test_all_movement_points_for_now = new Vector3[all_movement_points_for_now.Length-1];
                for (int i_ = 0, j_ = 0; i_ < all_movement_points_for_now.Length; i_++)
                {
                    if (i_ != test_num)
                    {
                        test_all_movement_points_for_now[j_++] = all_movement_points_for_now[i_];
                    }
                }
                all_movement_points_for_now = test_all_movement_points_for_now;
            }
        }
    }
}
