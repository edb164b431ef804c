/*
 * Each frame, a ray is cast from target toward CameraFirstPositionObject, limited to the distance
 * between them. If an obstacle other than Hero blocks the ray, the main camera is eased to a point
 * in front of that obstacle. If nothing is hit, the camera is eased back to
 * CameraFirstPositionObject.
 */
using UnityEngine;

public class Fix_barrier : MonoBehaviour {
	private Ray r;
	private RaycastHit rh;
	public GameObject target;
	public GameObject CameraFirstPositionObject;
	public float speed_fix = 10;
	public float speed_fix_to_first_position = 10;
	public float limit_range_close = 10;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		r.origin = target.transform.position;
		r.direction = CameraFirstPositionObject.transform.position - r.origin;
		if (Physics.Raycast (r.origin, r.direction, out rh, Vector3.Distance (target.transform.position, CameraFirstPositionObject.transform.position))) {
			Debug.Log (rh.collider.name);
			// If the ray hits Hero, neither branch runs, so the camera stays where it is this
			// frame.
			if(rh.collider.name!="Hero") {

				// This point is 10 units back from the hit toward target; for example, a hit 25
				// units from target gives a point 15 units away.
				Vector3 target_fixer = rh.point + (target.transform.position-rh.point).normalized*10;
				Debug.DrawRay(target.transform.position,(rh.point - target.transform.position).normalized*limit_range_close, Color.cyan,1*Time.deltaTime);
				// If that point falls within limit_range_close of target, it is pushed out to
				// exactly that distance; a hit at 12 gives a point at 2, which becomes 10 when the
				// limit is 10.
				if((target.transform.position - target_fixer).magnitude < limit_range_close) {
					target_fixer = target.transform.position + (rh.point - target.transform.position).normalized * limit_range_close;
					Debug.Log ("ограничение на приближение камеры выполнилось");
				}
				// The factor speed_fix*deltaTime is the share of the gap covered per frame, about
				// 0.16 at speed 10 and 60 frames per second.
				Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position,
				                                              target_fixer,
				                                              speed_fix*Time.deltaTime);
				}


			
						}
		else
		{Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position,
		                                               CameraFirstPositionObject.transform.position,
		                                               speed_fix_to_first_position*Time.deltaTime);}
	
}

}
