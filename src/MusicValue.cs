using UnityEngine;

public class MusicValue : MonoBehaviour {

	public float multiply;
	void Start () {
		Invoke("ChangeValue",0.1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void ChangeValue(){
		GetComponent<AudioSource>().volume=GetComponent<AudioSource>().volume*multiply;
	}
}
