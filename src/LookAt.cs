using UnityEngine;

public class LookAt : MonoBehaviour {
	public GameObject target;
	public bool camera_;
	// Use this for initialization
	void Start () {
		if (camera_)
			target = Camera.main.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (target.transform.position);
	}
}
