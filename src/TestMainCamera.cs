/*
 * Component whose Start and Update callbacks are both empty, doing nothing.
 */
using UnityEngine;

public class TestMainCamera : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
}
