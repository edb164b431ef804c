using UnityEngine;

public class isDriver : MonoBehaviour {

	public GameObject driver;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Once the driver is destroyed, movement and navigation halt, rechecked every frame.
		if (driver == null)
		{
			GetComponent<MoveTestScript>().enabled = false;
			GetComponent<NavMeshAgent>().Stop();
		}
	}
}
