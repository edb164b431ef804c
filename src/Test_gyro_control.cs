/*
 * Rotates three objects by the device gyroscope's attitude, each combining it with the reading
 * taken at Start through a different quaternion formula.
 */
using UnityEngine;

public class Test_gyro_control : MonoBehaviour {
	public GameObject test_object1;
	public GameObject test_object2;
	public GameObject test_object3;
	Quaternion initialRotation_test_1;
	Quaternion initialRotation_test_2;
	Quaternion initialRotation_test_3;

	
	Quaternion gyroInitialRotation;

	void Start(){
		Input.gyro.enabled = true;
		initialRotation_test_1=test_object1.transform.rotation;
		initialRotation_test_2=test_object2.transform.rotation;
		initialRotation_test_3=Quaternion.Inverse(test_object3.transform.rotation);
		gyroInitialRotation=Input.gyro.attitude;

	}

	void Update () {

	

	
		// a and b are the same product. Object 2 receives the inverse of b, so it turns opposite
		// to object 1.
		Quaternion a = gyroInitialRotation * Input.gyro.attitude;                                 
		
		Quaternion b = gyroInitialRotation * Input.gyro.attitude;

		// Only c cancels the start reading through its inverse, leaving the change since Start.
		// Object 3's base rotation was also stored inverted.
		Quaternion c = Quaternion.Inverse (gyroInitialRotation) * Input.gyro.attitude;
		test_object1.transform.rotation = initialRotation_test_1 * a;  
		test_object2.transform.rotation = initialRotation_test_2 * Quaternion.Inverse (b);
		test_object3.transform.rotation = initialRotation_test_3 * c;
	}
}
