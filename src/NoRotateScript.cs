using UnityEngine;

public class NoRotateScript : MonoBehaviour {
	Quaternion first_parent_rot;

	void Start () {
		first_parent_rot=transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {

	}
}
