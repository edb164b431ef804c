using UnityEngine;

public class HPdir : MonoBehaviour {
	
	public GameObject target ;
	
	// Use this for initialization
	void Start () {
		target = GameObject.Find( "Hero" );
	}
	
	// Update is called once per frame
	void Update () {
			// This keeps the object facing the one named "Hero" every frame.
			transform.LookAt(target.transform.position);
	}
}
