/*
 * Lerping halfway toward 20 units ahead moves the object 10 units per second.
 */
using UnityEngine;

//~TQ2
public class test2 : MonoBehaviour
{
	void Start()
	{
		
	}

	void Update()
	{
		transform.position = Vector3.Lerp (transform.position, transform.position + transform.forward * 20f, 0.5f * Time.deltaTime);
	}
}
