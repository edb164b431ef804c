/*
 * Spins this object around local Y by a small fixed rotation on each frame, so its speed follows
 * the frame rate.
 */
using UnityEngine;

public class Quarterion_test : MonoBehaviour {
    Quaternion start_q;
    Quaternion rot_q;

	void Start () {
        start_q = transform.rotation;
        rot_q = new Quaternion(0, 0.01f, 0, 1);
	}
	
	// Update is called once per frame
	void Update () {
        transform.rotation = transform.rotation*rot_q;
	}
}
