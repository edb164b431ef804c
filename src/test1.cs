/*
 * Each frame, sets the rigidbody's velocity to 3 units forward.
 */
using UnityEngine;

//~TQ1
public class test1 : MonoBehaviour
{
	void Start()
	{
		
	}

	void Update()
	{
		rigidbody.velocity = transform.forward * 3f;
	}
}
