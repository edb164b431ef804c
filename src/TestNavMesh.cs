/*
 * On start, sends this object's NavMeshAgent toward one fixed world-space destination.
 */
using UnityEngine;

public class TestNavMesh : MonoBehaviour {

	private NavMeshAgent nma;

	void Start () {
		nma = GetComponent<NavMeshAgent>();
		nma.destination = new Vector3(-6638,	311,	7308f);
	}
	
	void Update () {
	
	}
}
