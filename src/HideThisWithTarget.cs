using UnityEngine;

public class HideThisWithTarget : MonoBehaviour {
	public GameObject target;
	

	void Start () {
	
	}
	

	void Update () {
		// The children are hidden, not this object, so that Update keeps running and shows them again.
		if (target.gameObject.active == true) {
			foreach (Transform child in transform)
				child.gameObject.SetActive(true);
		}
		if (target.gameObject.active == false) {
			foreach (Transform child in transform)
				child.gameObject.SetActive(false);
		}
	}
}
