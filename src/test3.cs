using UnityEngine.UI;
using UnityEngine;

//~TQ3
public class test3 : MonoBehaviour
{
	//$e91
	public Transform Xobj;
	public Transform Yobj;
	public Transform Zobj;
	
	//krwT
	private Vector3 acceleration;
	private Vector3 calculateAngle;

	//$r/C
	public Text txt_j;
	public Text txt_q;

	//CcO$
	public bool debug_;

	void Start ()
	{
		//CkÃ2GXpIV7Il
		if (debug_)
		{
			txt_j.gameObject.SetActive(true);
			txt_q.gameObject.SetActive(true);
		}
		else
		{
			txt_j.gameObject.SetActive(false);
			txt_q.gameObject.SetActive(false);
		}
	}

	///'Q |_cO9jYwQ
	void Update ()
	{
		if (debug_)
		{
			acceleration = Input.acceleration;

			// Dividing by Mathf.Deg2Rad converts Atan2's radians to degrees. Angles are measured from
			// -y, where a device held upright points, and stay defined when y is zero.
			calculateAngle = new Vector3(Mathf.Atan2(-acceleration.z,-acceleration.y)/Mathf.Deg2Rad, 0, Mathf.Atan2(-acceleration.x,-acceleration.y)/Mathf.Deg2Rad);

			// Atan2 gives -180 to 180 degrees, so negative results wrap: -30 becomes 330.
			if (calculateAngle.x < 0) calculateAngle.x = (360 + calculateAngle.x);
			// Y is always 0 here, so this check never changes it.
			if (calculateAngle.y < 0) calculateAngle.y = (360 + calculateAngle.y);
			if (calculateAngle.z < 0) calculateAngle.z = (360 + calculateAngle.z);
			
			txt_j.text = calculateAngle.x.ToString();
			// This text shows raw acceleration y, not an angle.
			txt_q.text = acceleration.y.ToString();
		}
	}

	void OnGUI ()
	{
	}
}
