using UnityEngine;

public class AIM_front_of_the_camera : MonoBehaviour {
    public GameObject AIM_true;
    public GameObject AIM_fake;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        AIM_fake.transform.position = Camera.main.transform.position + (AIM_true.transform.position - Camera.main.transform.position)/2f;
        AIM_fake.transform.rotation = AIM_true.transform.rotation;

    }
}
