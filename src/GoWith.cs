/*
 * Makes this object drift toward the target on each frame unless flag_use_only_force_update is
 * set.
 */
using UnityEngine;

public class GoWith : MonoBehaviour {

	public GameObject target;
    public float lerp_speed = 1;
    Vector3 target_first_pos;
    Vector3 this_first_pos;
    public bool flag_use_only_force_update;
	// Use this for initialization
	void Start () {

        target_first_pos = target.transform.position;
        this_first_pos = transform.position;
	
	}
	
	// Update is called once per frame
	void Update () {
        if (flag_use_only_force_update == false)
        {
            // Each frame closes lerp_speed*deltaTime of the remaining gap; 1 * 0.02 closes 2%, so
            // the motion eases out.
            transform.position = Vector3.Lerp(transform.position, target.transform.position, lerp_speed * Time.deltaTime);
        }
	}

    public void Forced_Update()
    {
    }
}
