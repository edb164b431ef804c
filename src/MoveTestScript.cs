/*
 * Drives a NavMeshAgent on a patrol between random child positions of a points object, or toward
 * the Hero object while flag_agro is set. Start can look up the points object by name, copies its
 * children's positions and sets the first destination. Update picks a new random point when the
 * agent is within 2 units of the current one or stalls, and copies the agent's destination into
 * Destination.
 */
using UnityEngine;
using System;

public class MoveTestScript : MonoBehaviour {

	private NavMeshAgent nma;
    public string name_movement_points;
    public GameObject movement_points;
    public bool flag_find_points_itself;
    public Vector3[] all_movement_points;
    public bool flag_agro;
    Vector3 next_point;
    GameObject Hero;
    EnemyStats_v2 ES;
    public Vector3 Destination;
	// Use this for initialization
	void Start () {
        Hero=GameObject.Find("Hero");
        ES=GetComponent<EnemyStats_v2>();
		nma=GetComponent<NavMeshAgent>();

        if(flag_find_points_itself == true)
        {
            movement_points = GameObject.Find(name_movement_points);
        }
        if (movement_points != null)
        {
            all_movement_points = new Vector3[movement_points.transform.childCount];
            Debug.Log(all_movement_points.Length);
            for (int i = 0; i < all_movement_points.Length; i++)
            {
                all_movement_points[i] = movement_points.transform.GetChild(i).transform.position;
            }
            NextPoint();
            nma.destination = next_point;
        }
        else
        {
            Debug.Log("зомби не нашел спавн поинтс");
        }
	}
	
	// Update is called once per frame
	void Update () {
        Destination = nma.destination;
        // An empty point list is refilled from the children of the object named SpawnPoints.
        if (all_movement_points.Length == 0)
        {
            movement_points = GameObject.Find("SpawnPoints");
            all_movement_points = new Vector3[movement_points.transform.childCount];
            for (int i = 0; i < all_movement_points.Length; i++)
            {
                all_movement_points[i] = movement_points.transform.GetChild(i).transform.position;
            }
        }
        if (flag_agro == false)
        {
            if ((transform.position - next_point).magnitude < 2)
            {
                NextPoint();
                nma.destination = next_point;
            }
            // A desired speed below 0.1, or a destination at the origin, counts as stalled and
            // gets a new point.
            if (nma.desiredVelocity.magnitude < 0.1f || nma.destination == new Vector3(0, 0, 0))
            {
                NextPoint();
                nma.destination = next_point;
            }
        }
        else
        {
            // The chase keeps this object's own height and takes only the hero's X and Z.
            nma.destination = new Vector3(Hero.transform.position.x, transform.position.y, Hero.transform.position.z);
        }
	}
    void NextPoint()
    {
        // Integer Random.Range excludes its upper bound, so every index is valid; at least one
        // point is needed.
        int index = UnityEngine.Random.Range(0, all_movement_points.Length);
        next_point = all_movement_points[index];
    }
}
