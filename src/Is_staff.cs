/*
 * Replaces this object with a copy of corpse_of_this once every entry in staff is null and its
 * NavMeshAgent has almost stopped moving.
 */
using UnityEngine;

public class Is_staff : MonoBehaviour {
	public GameObject[] staff;
	int count;
	NavMeshAgent nma;
	public GameObject corpse_of_this;
	// Use this for initialization
	void Start () {
		nma = GetComponent<NavMeshAgent> ();
	}
	
	// Update is called once per frame
	void Update () {
		count = 0;
		// Destroyed staff objects compare equal to null in Unity, so they count as gone; a null
		// staff array keeps this object alive.
		if (staff != null) {
			for (int i = 0; i < staff.Length; i++) {
				if (staff [i] != null) {
					count++;
				}
			}
			if (count == 0) {
				if (nma.velocity.magnitude < 0.05f) {
					Instantiate (corpse_of_this, transform.position, transform.rotation);
					Destroy (gameObject);
				}
			}
		}
	}
}
