/*
 * Each frame turns this object to face camera_ and spins part1, part2 and part3 about their local
 * Z axes at speed1, speed2 and speed3 degrees per second.
 */
using UnityEngine;

public class SlimeIlluse : MonoBehaviour {

	public GameObject part1, part2, part3;

	public float speed1, speed2, speed3;

    public GameObject camera_;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {

        transform.LookAt(camera_.transform.position);

        part1.transform.Rotate(new Vector3(0, 0, speed1*Time.deltaTime ));
        part2.transform.Rotate(new Vector3(0, 0, speed2 * Time.deltaTime ));
        part3.transform.Rotate(new Vector3(0, 0, speed3 * Time.deltaTime ));
	}
}
