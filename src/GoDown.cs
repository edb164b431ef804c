/*
 * Holds the object at a set height above the surface straight below it, found by a downward ray
 * from its position. Start does this once and may spawn test at the hit point, and Update repeats
 * it each frame unless no_update is set.
 */
using UnityEngine;

public class GoDown : MonoBehaviour {
	RaycastHit r_hit;
	Ray r;
	public float StartUp;
	public GameObject test;
	public bool no_update;
	// Use this for initialization
	void Start () {
		r.origin = transform.position;
		r.direction = new Vector3(0f,-1f,0f);
		if(Physics.Raycast(r, out r_hit, Mathf.Infinity))
		{
			if(test!=null){
				Instantiate(test, r_hit.point, new Quaternion());
			}
			// Only y changes: a hit at y 10 with StartUp 2 and a world y scale of 3 puts the
			// object at y 16.
			gameObject.transform.position = new Vector3(gameObject.transform.position.x,r_hit.point.y+StartUp*transform.lossyScale.y,transform.position.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!no_update) {
			r.origin = transform.position;
			r.direction = new Vector3(0f, -1f, 0f);
			if (Physics.Raycast (r, out r_hit, Mathf.Infinity)) {
				gameObject.transform.position = new Vector3 (gameObject.transform.position.x, r_hit.point.y + StartUp * transform.lossyScale.y, transform.position.z);
			}
		}
	}
}
