/*
 * Each frame casts a ray from the target's position along this object's local down axis, and for
 * each hit tagged "Angle" stores in angle_ the degrees between this object's forward and the hit
 * point.
 */
using UnityEngine.UI;
using UnityEngine;

public class CalculationAngle : MonoBehaviour
{
	public GameObject target;
	public GameObject test_sphere;
	
	Ray r;
	RaycastHit rh;
	
	public float angle_;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		// The cross product of right and forward is local down, for example (0,-1,0) when the
		// object is unrotated.
		Vector3 k = Vector3.Cross(transform.right, transform.forward).normalized;
		
		r.origin = target.transform.position;
		r.direction = k;
		
		RaycastHit[] hits;
		hits = Physics.RaycastAll(r, 500);

		int i = 0;
		while (i < hits.Length) 
		{
			if(hits[i].collider.tag == "Angle")
			{
				Debug.DrawRay(transform.position, hits[i].point-transform.position, Color.magenta, 1f * Time.deltaTime);
				
				Debug.DrawRay(transform.position, transform.forward * 550, Color.blue, 1f * Time.deltaTime);
				
				// When several hits are tagged, the last one in the array sets the value.
				angle_ = Vector3.Angle(transform.forward, hits[i].point-transform.position);
			}
			i++;
		}
	}
}
