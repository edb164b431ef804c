using UnityEngine;

public class HideThisWithTarget : MonoBehaviour {
	public GameObject target;
	

	void Start () {
	
	}
	

	void Update () {
		if (target.gameObject.active == true) {
			gameObject.SetActive(true);
		}
		if (target.gameObject.active == false) {
			gameObject.SetActive(false);
		}
	}
}
