/*
 * Start stores the inverse of the starting rotation and the first gyro attitude. Update then eases
 * the object toward the gyro's rotation since start, with roll removed.
 */
using UnityEngine;

//rJ~R/
public class script_test_cam2 : MonoBehaviour
{
	//FS±
	private Quaternion initialRotation_test;
	private Quaternion gyroInitialRotation;

	void Awake()
	{
		Input.gyro.enabled = true;
	}
	
	void Start()
	{
		initialRotation_test = Quaternion.Inverse (transform.rotation);
		gyroInitialRotation = Input.gyro.attitude;
	}

	void Update()
	{
		Quaternion nextRotation = Quaternion.Inverse(gyroInitialRotation) * Input.gyro.attitude;		
		// The relative rotation's z part is moved into y and its z part is set to zero.
		nextRotation = new Quaternion (-nextRotation.x, -nextRotation.z, 0f, -nextRotation.w);
		transform.rotation = Quaternion.Lerp (transform.rotation, initialRotation_test * Quaternion.Inverse (nextRotation), 1f * Time.deltaTime);
		transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, 0f);
	}	
}
