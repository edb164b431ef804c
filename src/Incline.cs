/*
 * Rolls this object around its local Z toward a target: the direction to the target is projected
 * onto a plane, and the angle from forward is signed by the target's side, scaled and clamped to
 * ±65.
 */
using UnityEngine;

public class Incline : MonoBehaviour {

    float cur_y;
    float difference_y;
    public GameObject target;
    public float sensitivity;
    public GameObject test;
    public Incline()
    {
    }
	// Use this for initialization
	void Start () {
        cur_y = gameObject.transform.localEulerAngles.y;
	}
	
	// Update is called once per frame
	void Update () {

        // The plane normal is perpendicular to this forward and the parent's right, so a parent is
        // required.
        Vector3 v3_other_parent = Vector3.Cross(transform.forward, transform.parent.transform.right);

        Vector3 test_projection_v3 = Vector3.ProjectOnPlane(target.transform.position - transform.position, v3_other_parent);


        if (test != null)
        {
            GameObject test_sphere;
                test_sphere = Instantiate(test,
                    transform.position + test_projection_v3, new Quaternion()) as GameObject;
            // Optional marker copies last one frame's time.
            Destroy(test_sphere, 1*Time.deltaTime);
        }


        
        difference_y = Vector3.Angle(transform.forward, test_projection_v3);
        // A target at positive local X gives -1, so it gives a negative roll.
        float which_side = Mathf.Sign( this.transform.worldToLocalMatrix.MultiplyPoint(target.transform.position).x)*-1;
        float go_to = difference_y*sensitivity*which_side;

        go_to = Mathf.Clamp(go_to, -65, 65);
        elevation(go_to);
	}
    void FixedUpdate()
    {
    }
	void elevation(float rotationZ)
	{
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, rotationZ);
    }
}
