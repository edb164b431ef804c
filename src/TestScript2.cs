/*
 * Component with empty Start and Update; it has no effect at runtime.
 */
using UnityEngine;

public class TestScript2 : MonoBehaviour {
	void Start () {
	}
	
	void Update () {
	}
}
