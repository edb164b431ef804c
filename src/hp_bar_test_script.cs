using UnityEngine;

public class hp_bar_test_script : MonoBehaviour {
    public Transform target;
    // Use this for initialization
    void Start () {
        if (!target) {
	        target = Camera.main.transform; // если цель не установлена, то преследуем камеру.
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Turns the bar's forward axis toward the target every frame.
        transform.LookAt(target.transform.position);
    }
}
